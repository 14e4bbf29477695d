/*
 * Declares the mode and option enums used across the game: screen states for title, game, gacha
 * and list screens, game variants, display options and stage identifiers. Each member's integer is
 * fixed explicitly, so any code that stores or casts these values as ints depends on these numbers
 * staying unchanged.
 */
using System;
[System.Serializable]
public enum gchmode {
	Gacha = 0,
	Rotate = 1,
	Taltenia = 2,
}

[System.Serializable]
public enum gmode {
	Prepare = 0,
	Game = 1,
	GameOver = 2,
	GameOver2 = 3,
	Waiting = 4,
	RankingP = 5,
	RankingW = 6,
}

[System.Serializable]
public  enum eGameMode {
	Classic = 0,
	Advance = 1,
}

[System.Serializable]
public enum eNextTalteniaPosition {
	Left = 0,
	Right = 1,
}

[System.Serializable]
public enum eTalteniaQuality {
	Low = 0,
	High = 1,
}

[System.Serializable]
public enum eIsvBackModel {
	None = 0,
	Visible = 1,
}

[System.Serializable]
public enum mode {
	Title = 0,
	Game = 1,
	Gacha = 2,
}

[System.Serializable]
public enum pmode {
	List1 = 0,
	List2 = 1,
	Detail = 2,
	Waiting = 3,
}

[System.Serializable]
public enum stageTag {
	Don = 0,
	Morisoba = 1,
	Tako = 2,
	Curry = 3,
	WaterMelon = 4,
	Kyuu = 5,
	Bento = 6,
	Cake = 7,
	Burger = 8,
	Ramen = 9,
	Funamori = 10,
	Pizza = 11,
	PanCake = 12,
	Yamucha = 13,
}

[System.Serializable]
public enum tmode {
	Title1 = 0,
	Title2 = 1,
	HowTo = 2,
	Info = 3,
	Config = 4,
	NoGUI = 5,
}
