/*
 * Runs a 3D list screen driven by the static cmode. Start loads the normal and item prefab lists
 * into hashPiyos and shows the list GUI. StartList2 lays out one page of nine models in a 3 by 3
 * grid. A click there opens one model in detail, a click in detail toggles its MyItemSettings slot
 * and its mark child, and returning to the list saves the slots. cmode is set to Waiting during
 * each transition so Update ignores clicks until the new mode is in place.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TalteniaListManager : ManagerComm
{
	[System.NonSerialized]
	public static pmode cmode;
	
	[SerializeField]
	private Camera cam;
	[SerializeField]
	private GameObject piyosParent;
	
	private GameObject[] cPiyos;
	private Hashtable hashPiyos;
	
	private Texture2D cGroupTexture;
	private string cListName;
	private int page;
	/// <summary>
	/// Page size; models are placed three per row.
	/// </summary>
	private int talteniaMax = 9;
	
	private GameObject detailObject;
	private Vector3 backPosition;
	
	[SerializeField]
	private GameObject dummyTaltenia;
	
	private float disX = 0.26f;
	private float disY = 0.36f;
	/// <summary>
	/// Grid origin for the top-left model; disX and disY are the column and row spacing.
	/// </summary>
	private Vector3 basePoint = new Vector3(-0.26f,0.43f,0.5f);
	
	[SerializeField]
	private GameObject myTalteniaMark;
	[SerializeField]
	private GameObject myItemTalteniaMark;
	[SerializeField]
	private GameObject myBombMark;
	private Hashtable hashMark;
	private float pscale=0.42f;
	
	public override Texture2D GetCGroupTexture(){return cGroupTexture;}
	public override string GetCListName(){return cListName;}
	/// <summary>
	/// Reads detailObject, which is set only by a click in List2 mode.
	/// </summary>
	public override string GetTalteniaName() {
		return detailObject.GetComponent<TalteniaDataGacha>().piyoname;
	}
	public override string GetComplain() {
		return detailObject.GetComponent<TalteniaDataGacha>().complain;
	}
	
	public override void Update(){
		if(cmode == pmode.List2){
			if(Input.GetMouseButtonDown(0)){
				Ray ray = cam.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// Ray length 15; whatever collider is hit becomes the model shown in detail.
				if (Physics.Raycast (ray, out hit, 15)) {
					Comm.PlaySound("Button");
					detailObject = hit.collider.gameObject;
					StartDetail();
				}
			}
		}else if(cmode == pmode.Detail){
			if(Input.GetMouseButtonDown(0)){
				Ray ray2 = cam.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit2;
				if (Physics.Raycast (ray2, out hit2, 15)) {
					Comm.PlaySound("Taltenia");
					// In detail mode any hit toggles the slot, and SetAndUnsetMyTaltenia decides
					// whether the list allows it.
					SetAndUnsetMyTaltenia(hit2.collider.gameObject);
				}
			}
		}
	}
	
	// リストモード開始
	public override void StartTalteniaListManager(mode cb){
		base.StartManager();
		int idx;
		
		page = 0;
		hashPiyos = new Hashtable();
		hashMark = new Hashtable();
		
		// ノーマルリスト作成
		UnityScript.Lang.Array normalList = new UnityScript.Lang.Array();
		// The normal list collects "Normal" first, then "Gacha1" up to "GachaN" with N =
		// gachaSeriesNum, e.g. 2 gives Normal, Gacha1, Gacha2.
		normalList = GachaComm.LoadGachaTaltenia(normalList,"Normal");
		for(idx=1; idx<=Manager.gachaSeriesNum; idx++){
			normalList = GachaComm.LoadGachaTaltenia(normalList,"Gacha"+idx);
		}
		hashPiyos["NormalList"] = normalList;
		hashMark["NormalList"] = myTalteniaMark;
		
		UnityScript.Lang.Array itemList = new UnityScript.Lang.Array();
		itemList = GachaComm.LoadGachaTaltenia(itemList,"Item");
		hashPiyos["ItemList"]=itemList;
		hashMark["ItemList"]=myItemTalteniaMark;
		
		// 初期表示
		StartList1();
	}
	public override void StartList1(){
		//update
		cmode = pmode.Waiting;
		//clear
		ClearTaltenia();
		//show GUI
		HideGUI();
		ShowGUI("GUITalteniaList");
		cmode = pmode.List1;
	}
	public override void StartList2(string listName, Texture2D tx){
		//update
		cmode = pmode.Waiting;
		page=0;
		cListName=listName;
		object listObj = hashPiyos[listName];
		// The stored list is converted to GameObject[] through the Boo runtime when it is not
		// already that type.
		if(!(listObj is GameObject[])) listObj = Boo.Lang.Runtime.RuntimeServices.Coerce(listObj, typeof(GameObject[]));
		cPiyos = (GameObject[])listObj;
		cGroupTexture = tx;
		
		// Sorting happens before paging, so page contents follow the sorted order.
		cPiyos = GachaComm.sortGachaPiyos(cPiyos);
		
		//show taltenia
		ShowPiyos(0);
		//update
		cmode = pmode.List2;
	}
	public override void StartDetail(){
		//update
		cmode = pmode.Waiting;
		
		//upd position
		for(int idx=0; idx<piyosParent.transform.GetChildCount(); idx++){
			// Models are matched by name; the others are hidden and the chosen one is moved to (0,
			// 0.1, -2), with its grid spot kept in backPosition.
			if((piyosParent.transform.GetChild(idx).gameObject).name!=detailObject.name){
				piyosParent.transform.GetChild(idx).gameObject.SetActive(false);
			}else{
				backPosition = detailObject.transform.position;
				detailObject.transform.position = new Vector3(0,0.1f,-2);
			}
		}
		//update
		cmode = pmode.Detail;
	}
	public override void BackToList2(){
		//update
		cmode = pmode.Waiting;
		
		//upd position
		for(int idx=0; idx<piyosParent.transform.GetChildCount(); idx++){
			if((piyosParent.transform.GetChild(idx).gameObject).name!=detailObject.name){
				piyosParent.transform.GetChild(idx).gameObject.SetActive(true);
			}else{
				detailObject.transform.position = backPosition;
			}
		}
		//save
		MyItemSettings.SaveMyItemSettings();
		
		//update
		cmode = pmode.List2;
	}
	
	public override void ClearTaltenia(){
		for(int idx=0; idx<piyosParent.transform.GetChildCount(); idx++){
			// Unity's Destroy is deferred to the end of the frame, so the children stay in place
			// and the index loop still reaches each one.
			Destroy(piyosParent.transform.GetChild(idx).gameObject);
		}
	}
	
	public override void ShowPiyosPrevPage(){
		page--;
		ShowPiyos(page*talteniaMax);
	}
	public override void ShowPiyosNextPage(){
		page++;
		ShowPiyos(page*talteniaMax);
	}
	public override bool IsvPrevPage(){
		return page!=0;
	}
	public override bool IsvNextPage(){
		// E.g. 20 models: page 1 gives 18 < 20, so there is a next page; page 2 gives 27 < 20, so
		// there is none.
		return (page+1)*talteniaMax < cPiyos.Length;
	}
	
	public override void ShowPiyos(int start_idx){
		ClearTaltenia();
		Vector3 pos = new Vector3();
		GameObject obj=null;
		
		int finidx=talteniaMax;
		// On a short last page only the rest is drawn, e.g. 20 models from index 18 draws 2.
		if(cPiyos.Length-start_idx < talteniaMax)finidx = cPiyos.Length-start_idx;
		
		for(int idx=0; idx<finidx; idx++){
			pos.x = basePoint.x + disX*(idx%3);
			// idx%3 is the column and idx/3 (integer division) the row; idx 5 gives column 2, row
			// 1, so x = 0.26 and y = 0.07.
			pos.y = basePoint.y - disY*Mathf.Floor(idx/3);
			pos.z = basePoint.z;
			
			obj = GachaComm.InstantiateTalteniaGacha(cPiyos[start_idx+idx],pos,new Vector3(pscale,pscale,pscale),Quaternion.identity,piyosParent);
			
			// Normal models with getNum 0 are swapped for the dummy, which is then queried for
			// TalteniaDataGacha below, so the dummy needs that component.
			if(cListName=="NormalList" && obj.GetComponent<TalteniaDataGacha>().getNum == 0){
				Destroy(obj);
				obj = Instantiate(dummyTaltenia,pos,Quaternion.identity) as GameObject;
				obj.transform.parent = piyosParent.transform;
				obj.transform.localScale = new Vector3(pscale,pscale,pscale); 
			}
			
			// 設定済みかどうか
			if(cListName=="NormalList" || cListName=="ItemList" || cListName=="BombList"){
				if(MyItemSettings.IsMyItem(obj,cListName)){
					// 設定マーク
					AddMyTalteniaMark(obj);
				}
			}
			
			// 名前ラベル
			Vector3 pos2 = obj.transform.position;
			// The name label sits 0.18 below the model and is parented to it, so it moves and
			// hides with it.
			pos2.y=pos2.y-0.18f;
			GameObject tobj = CreateTextMesh(obj.GetComponent<TalteniaDataGacha>().piyoname,pos2);
			tobj.transform.parent = obj.transform;
			
			// 角度
			obj.transform.rotation = Quaternion.AngleAxis(-20,Vector3.right);
		}
	}
	
	public override void AddMyTalteniaMark(GameObject obj){
		// The mark is named "mark" so DeleteMyTalteniaMark can find it among the children.
		GameObject markobj = Instantiate(hashMark[cListName] as GameObject,obj.transform.position,obj.transform.rotation) as GameObject;
		markobj.transform.localScale = new Vector3(pscale,pscale,pscale);
		markobj.name = "mark";
		markobj.transform.parent = obj.transform;
	}
	public override void DeleteMyTalteniaMark(GameObject obj){
		GameObject markobj = obj.transform.FindChild("mark").gameObject;
		if(markobj) Destroy(markobj);
	}
	
	public override void SetAndUnsetMyTaltenia(GameObject obj){
		// ItemList clicks play the sound but change nothing, since only these two lists are
		// toggled here.
		if(cListName=="NormalList" || cListName=="BombList"){
			if(MyItemSettings.IsMyItem(obj,cListName)){
				MyItemSettings.UnsetMyItem(obj,cListName);
				DeleteMyTalteniaMark(obj);
			}else{
				// SetMyItem fails when every slot is taken, and the limit message is shown
				// instead.
				if(MyItemSettings.SetMyItem(obj,cListName)){
					AddMyTalteniaMark(obj);
				}else{
					ShowFaultMessage();
				}
			}
		}
	}
	public override void ShowFaultMessage(){
		string buf = string.Empty;
		if(Manager.lang=="ja"){
			switch(cListName){
			case "NormalList":buf = "既に３匹設定されています。";break;
			case "ItemList":buf = "既に1匹設定されています。";break;
			case "BombList":buf = "爆発は１つしか設定できません。";break;
			default:buf = "設定エラーです。";break;
			}
		}else{
			switch(cListName){
			case "NormalList":buf = "You can set only 3 chicks.";break;
			case "ItemList":buf = "You can set only 1 chicks.";break;
			case "BombList":buf = "You can set only 1 bomb.";break;
			default:buf = "config error!!";break;
			}
		}
		mgr.ShowPopupWindow(buf);
	}
	
	public override GameObject CreateTextMesh(string nm, Vector3 p){
		GameObject go = new GameObject();
		// The MeshRenderer read below is expected to be present after the TextMesh is added.
		go.AddComponent("TextMesh");
		TextMesh textMesh = go.transform.GetComponent("TextMesh") as TextMesh;
		MeshRenderer meshRenderer = go.transform.GetComponent("MeshRenderer") as MeshRenderer;
		
		go.name = "TextMesh";
		go.transform.position = p;
		go.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		
		// The font and its material come from the same Resources path, loaded once by type Font
		// and once by type Material.
		textMesh.font = Resources.Load("Font/HiraginoKaku") as Font;
		textMesh.fontSize = 20;
		textMesh.characterSize = 0.15f;
		textMesh.alignment = TextAlignment.Center;
		textMesh.anchor = TextAnchor.MiddleCenter;
		textMesh.text = nm;
		
	    meshRenderer.material = Resources.Load("Font/HiraginoKaku", typeof(Material)) as Material;
	    meshRenderer.material.color = Color.gray;
	    return go;
	}
	
	public override void BackToTitle(){
		HideGUI();
		// Destroy is deferred, so the following call still runs on this object.
		Destroy(gameObject);				// 自身消します
		mgr.StartTitleManager(tmode.Title2);
	}
}
