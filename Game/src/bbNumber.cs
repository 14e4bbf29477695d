/// <summary>
/// A label that shows a number.
/// </summary>
[System.Serializable]
public class bbNumber : bbLabel {
	public void Show(int number, float width) { Show(number.ToString(), width); }
}
