/*
 * Draws the chick-list screens with the immediate-mode GUI. Each frame it branches on the static
 * TalteniaListManager.cmode. List1 shows the back button, the title and one button per list. List2
 * shows the chosen group's texture and page arrows. Detail shows the selected chick's complaint
 * text. Every button plays the Button sound and hands the action to the TalteniaListManager found
 * in Start, which changes the mode. The localized hint text depends on the current list name and
 * Manager.lang.
 */
using UnityEngine;

public class GUITalteniaList : GUIComm
{
	/// <summary>
	/// Found in Start. It supplies every button action and the header texture, page state,
	/// complaint text and list name that OnGUI reads.
	/// </summary>
	private TalteniaListManager pmgr;
	[SerializeField]
	private bbButton buttonBack;
	
	[SerializeField]
	private bbTexture txTitle;
	
	[SerializeField]
	private bbButton buttonBomb;
	[SerializeField]
	private bbButton buttonGacha1;
	[SerializeField]
	private bbButton buttonNormal;
	[SerializeField]
	private bbButton buttonItem;
	
	[SerializeField]
	private bbLabel lblTalteniaName;
	[SerializeField]
	private bbLabel lblComplain;
	
	[SerializeField]
	private bbButton buttonL;
	[SerializeField]
	private bbButton buttonR;
	
	
	// Use this for initialization
	public override void Start ()
	{
		// The GUIComm setup runs before this class's own lookups and control setup.
		base.Start();
		// The tag search needs an object tagged TalteniaListManager in the scene.
		pmgr = (TalteniaListManager)GameObject.FindGameObjectWithTag("TalteniaListManager").GetComponent(typeof(TalteniaListManager));
	
		// Each control is set up here before OnGUI first calls its Show.
		buttonBack.Init();
		
	    txTitle.Init();
		buttonNormal.Init();
		buttonItem.Init();
        buttonBomb.Init();
		buttonGacha1.Init();
		
		lblTalteniaName.Init();
		lblComplain.Init();
		
		buttonL.Init();
		buttonR.Init();
	}

	public override void OnGUI ()
	{
		base.OnGUI ();

		// A lower GUI.depth draws on top, so GUI with a depth below 5 covers this screen.
		GUI.depth = 5;
		// The layout area covers the whole screen, sw by sh, taken from GUIComm.
		GUILayout.BeginArea(new Rect(0, 0, sw, sh));//ボタン一覧
		
		if(TalteniaListManager.cmode == pmode.List1)
		{
			GUILayout.BeginHorizontal();
			
				if(buttonBack.Show())
				{
					Comm.PlaySound("Button");
					pmgr.BackToTitle();
				}
				GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			GUILayout.Space(50);
			
			GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
	
				txTitle.Show();
				GUILayout.FlexibleSpace();
			
			GUILayout.EndHorizontal();		

			
			GUILayout.Space(20);
			
			DrawButton(buttonNormal, "NormalList");
			DrawButton(buttonItem,   "ItemList");
			
			GUILayout.FlexibleSpace();
			ShowFooter();
		}
		else if(TalteniaListManager.cmode == pmode.List2)
		{
			GUILayout.BeginHorizontal();
			if(buttonBack.Show())
			{
				Comm.PlaySound("Button");
				pmgr.StartList1();
			}
				
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
				GUILayout.Space(5);
				// Shows the texture that pmgr holds for the current group.
				GUILayout.Box(pmgr.GetCGroupTexture());
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			
			// The placeholder uses the back button's texture on the right, so the header box stays
			// centred between two matching widths.
			ShowDummyBox(buttonBack.GetTexture());
			
			GUILayout.EndHorizontal();
			
			GUILayout.FlexibleSpace();
			
			
			GUILayout.BeginHorizontal();
				GUILayout.Space(10);
						
				// When no page can be turned, a placeholder the size of the arrow keeps the row's
				// spacing unchanged.
				if(pmgr.IsvPrevPage())
				{
					if(buttonL.Show())
					{
						Comm.PlaySound("Button");
						pmgr.ShowPiyosPrevPage();
					}
				}
				else
					ShowDummyBox(buttonL.GetTexture());
				
				GUILayout.FlexibleSpace();
			
				if(pmgr.IsvNextPage())
				{
					if(buttonR.Show())
					{
						Comm.PlaySound("Button");
						pmgr.ShowPiyosNextPage();
					}
				}
				else
					ShowDummyBox(buttonR.GetTexture());
				
				GUILayout.Space(10);
			GUILayout.EndHorizontal();
			
			GUILayout.FlexibleSpace();
			
			ShowMessageList2();

			
			
			ShowFooter();
		}
		else if(TalteniaListManager.cmode == pmode.Detail)
		{
			GUILayout.BeginHorizontal();
			if(buttonBack.Show())
			{
				Comm.PlaySound("Button");
				pmgr.BackToList2();
			}
			
			GUILayout.FlexibleSpace();
			
			GUILayout.BeginVertical();
				GUILayout.Space(5);
				GUILayout.Box(pmgr.GetCGroupTexture());
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			
			ShowDummyBox(buttonBack.GetTexture());
			
			GUILayout.EndHorizontal();

			GUILayout.FlexibleSpace();
				// Fixed gaps reserve room around the complaint label.
				GUILayout.Space (400);
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				lblComplain.Show(pmgr.GetComplain());
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				GUILayout.Space(150);
				GUILayout.FlexibleSpace();
			ShowMessageDetail();
			ShowFooter();
		}
		GUILayout.EndArea();
	}
	
	public void ShowMessageList2()
	{
		// An empty string means no list name matched, and no message is shown.
		string str = string.Empty;
		string lname = pmgr.GetCListName();
		if(lname == "NormalList")
		{
			if(Manager.lang == "ja")
				str = "お気に入りのひよこを3匹設定できるぴよ！\nゲームにも連れて行けるぴよ！";
			else
				str = "You can set 3 chicks to favorite!!";
		}
		else if(lname == "ItemList")
		{
			if(Manager.lang == "ja")
				str = "スペシャルひよこのご紹介だぴよ！";
			else
				str = "We are special chicks!!";
		}
		else if(lname == "BombList")
		{
			if(Manager.lang == "ja")
				str = "爆発を設定できるぴよ！";
			else
				str = "You can set a bomb!!";
		}
		
		if(str != string.Empty)
			ShowKirimayuMessage(str);
	}
	/// <summary>
	/// Any language other than "ja" gets the English text.
	/// </summary>
	public void ShowMessageDetail()
	{
		string str = string.Empty;
		string lname = pmgr.GetCListName();
		if(lname == "NormalList")
		{
			if(Manager.lang == "ja")
				str = "ひよこをタップして\nお気に入りにするぴよ！";
			else
				str = "Tap the chick to set to favorite.";
		}
		else if(lname == "ItemList")
		{
			// Both texts are empty, so the ItemList detail screen shows no message.
			if(Manager.lang == "ja")
				str = "";
			else
				str = "";
		}
		else if(lname == "BombList")
		{
			if(Manager.lang == "ja")
				str = "爆発をアップして設定するぴよ！";
			else
				str = "Tap the bomb to set to my bomb.";
		}
		
		if(str != string.Empty)
			ShowKirimayuMessage(str);
	}

	
	/// <summary>
	/// Draws one centred list button. A click passes the list name and the button's own texture to
	/// StartList2.
	/// </summary>
	public void DrawButton(bbButton btn, string listName)
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		if(btn.Show())
		{
			Comm.PlaySound("Button");
			pmgr.StartList2(listName, btn.GetTexture());
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
	}
}
