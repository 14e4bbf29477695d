/// <summary>
/// An entry GachaManager.AddGachaPiyos adds to the list of chicks a draw picks from.
/// </summary>
[System.Serializable]
public class GachaItem {
}
