/// <summary>
/// Option enums for animating text: which units to animate, timing, easing, looping, anchor, finish
/// action, particle and play-item settings. No member has an explicit value, so each number is its
/// list position and the first member is each enum's default.
/// </summary>
public enum AnimatePerOptions { LETTER, WORD, LINE }
public enum AnimationTime { GAME_TIME, REAL_TIME }
public enum EasingType { Step, Linear, Sine, Quadratic, Cubic, Quartic, Quintic }

public enum LETTER_ANIMATION_STATE {PLAYING, STOPPED, WAITING}

/// <summary>
/// CUSTOM is 7, between the letter members and the word and line members.
/// </summary>
public enum LETTERS_TO_ANIMATE { 
	ALL_LETTERS, 
	FIRST_LETTER, 
	FIRST_LETTER_WORDS, 
	FIRST_LETTER_LINES,
	LAST_LETTER, 
	LAST_LETTER_WORDS, 
	LAST_LETTER_LINES, 
	CUSTOM,
	FIRST_WORD,
	LAST_WORD,
	NTH_WORD,
	FIRST_LINE,
	LAST_LINE,
	NTH_LINE
}

public enum LOOP_TYPE {LOOP, LOOP_REVERSE}
public enum OBJ_POS {CENTER, TOP_LEFT, TOP_RIGHT, BOTTOM_RIGHT, BOTTOM_LEFT}
public enum ON_FINISH_ACTION { NONE, DISABLE_OBJECT, DESTROY_OBJECT, RESET_ANIMATION }

public enum PARTICLE_EFFECT_TYPE {SHURIKEN, LEGACY}
public enum PLAY_ITEM_ASSIGNMENT { PER_LETTER, CUSTOM }
public enum PLAY_ITEM_EVENTS { ON_START, ON_FINISH }


public enum TextDisplayAxis { HORIZONTAL, VERTICAL }
public enum ValueProgression { Constant, Random, Eased, EasedCustom }
public enum TRANSFORM_SPACE {LOCAL, WORLD}
