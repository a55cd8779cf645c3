/// <summary>
/// Game-wide enumerations for gameplay, menus, missions, tutorials and sound. Several of them
/// assign explicit or repeated numbers, so any stored or compared integer depends on those
/// assignments and not on declaration order.
/// </summary>
public enum AdsZone {
	Default,
	Revive,
	Sakura,
	DoubleRubies,
	Generic
}

public enum AlertIcon {
	Sword = 0,
	/// <summary>
	/// Shuriken is 6 even though it is listed second; the other members take the explicit values 1
	/// to 5 and 7.
	/// </summary>
	Shuriken = 6,
	Cant = 1,
	Left = 2,
	Right = 3,
	Up = 4,
	Down = 5,
	Evade = 7
}

public enum AlertState {
	None,
	/// <summary>
	/// Default is an alias of None, so both are 0 and formatting 0 as text may give either name.
	/// </summary>
	Default = None,
	JumpAnywhere,
	SlideAnywhere,
	Drift,
	Attack,
	Avoid,
	GoNear,
	JumpHere,
	SlideHere,
	Boss
}

public enum AttackType {
	None,
	Slash,
	Shuriken,
	Special,
	Lock,
	NoSlash
}

public enum BuffSkills {
	None,
	BackStep,
	RunStep,
	ExtraLife,
	BulletTime,
	ComboMaker,
	UnlimitedShuriken,
	SoulMultiplier,
	Magnet,
	SpeedUp,
	AllRange,
	ScoreBonus,
	/// <summary>
	/// SpinAttack is pinned to 11, the same value as ScoreBonus. DoubleJump onward then counts from
	/// 12, which makes SkillsCount 17.
	/// </summary>
	SpinAttack = 11,
	DoubleJump,
	DoubleSlide,
	GroundPound,
	SlashAll,
	Sprint,
	SkillsCount,
	Dummy
}

public enum Buyables {
	Rubies,
	Sakura
}

public enum CameraState {
	/// <summary>
	/// Values run from 1 to 5 and 0 has no name, so a default-initialized field holds an unnamed
	/// value.
	/// </summary>
	Default = 1,
	Backward,
	Topdown,
	Sideview,
	Falling
}

public enum CharacterSkill {
	/// <summary>
	/// All is 999, well outside the 0 to 3 range used by the other members.
	/// </summary>
	All = 999,
	None = 0,
	Shuriken,
	HorizontalSlash,
	Counter
}

public enum CollectableType {
	Ruby,
	MemoryFragment,
	Key,
	SlotMachine
}

public enum ControlScheme {
	SwipeToWalk,
	InvisibleKeys,
	InvisibleKeysWithSwipe,
	TapToWalk,
	SmartphoneAccelerometer
}

public enum CurrencyType {
	Ruby,
	Sakura,
	Keys,
	IAP
}

public enum Equipment {
	Sword,
	Scarf,
	Shuriken
}

public enum Exchangeables {
	None,
	IAP
}

public enum FightingStance {
	Normal,
	DoubleWield,
	Claw,
	Spear,
	BigSword
}

public enum ItemType {
	Character,
	Gear
}

public enum LanePosition {
	None,
	Left,
	Middle,
	Right,
	/// <summary>
	/// NoLeft to NoRight are 11 to 13 and All is 100, kept apart from None to Right at 0 to 3.
	/// </summary>
	NoLeft = 11,
	NoMiddle,
	NoRight,
	All = 100
}

public enum MapSectionState {
	Default,
	Walk,
	Backward,
	PrepareFalling,
	Falling,
	Standing,
	Platform
}

public enum MenuScreen {
	MapView,
	MissionView,
	CustomizeView,
	CustomizeCharacterView,
	CustomizeWeaponView,
	CustomizeSkillsView
}

public enum MenuType {
	Fullscreen,
	Popup
}

public enum MissionType {
	Collect,
	Kill,
	Boss,
	Jump,
	Slide,
	UseMoney,
	Score,
	Unlock,
	Upgrade,
	/// <summary>
	/// Revive is 16 and Distance restarts at 9. Distance to Tutorial take 9 to 15, PowerUp to
	/// Shuriken take 17 to 21, and Special to NotCoded take 23 to 25, leaving 22 unnamed.
	/// </summary>
	Revive = 16,
	Distance = 9,
	Multiplier,
	Sakura,
	Keys,
	EvadeEnemies,
	RunWithoutRubies,
	Tutorial,
	PowerUp = 17,
	Bash,
	SurviveTime,
	SwipeKill,
	Shuriken,
	Special = 23,
	UseSkill,
	NotCoded
}

public enum MissionType_Secondary {
	Default,
	Mooks,
	Berserker,
	Jumper,
	SuddenMook,
	Spider,
	/// <summary>
	/// The buff members start at 11, so 6 to 10 are unnamed.
	/// </summary>
	BuffShuriken = 11,
	BuffMagnet,
	BuffSpeed,
	BuffMultiplier
}

public enum OverlayMenu {
	Settings,
	GameCenterHub,
	CurrencyBar,
	LevelSystem,
	Premium
}

public enum PlatformState {
	None,
	Jump,
	Slide,
	/// <summary>
	/// Normal is an alias of None; both are 0.
	/// </summary>
	Normal = None
}

public enum PlayerDeath {
	/// <summary>
	/// None is -1, so Generic is 0. TrapJump jumps to 3, which leaves 2 unnamed, and SuddenMook
	/// ends at 13.
	/// </summary>
	None = -1,
	Generic,
	Mission,
	TrapJump = 3,
	TrapSlide,
	TrapStatic,
	Mook,
	Berserker,
	Pitfall,
	Boss,
	Groggy,
	Projectile,
	Jumper,
	SuddenMook
}

public enum QuotaCondition {
	KillQuota,
	TimeQuota,
	Platformer,
	Collect,
	NoQuota,
	Tutorial
}

public enum SlotMachineRewardType {
	/// <summary>
	/// None is -1, so Rubies starts at 0.
	/// </summary>
	None = -1,
	Rubies,
	Sakura,
	Keys,
	Revive,
	RandomCharacter
}

public enum SpawnOrder {
	Queue,
	Shuffle,
	ShuffleAllowRepeat,
	NoPlayDebug
}

public enum Stat {
	None
}

public enum TutorialAction {
	None,
	MoveLeft,
	MoveRight,
	Jump,
	Slide,
	TapAttack,
	Shuriken,
	HoldLock,
	All,
	Drift,
	DriftEnd,
	Berserker,
	Jumper,
	UseSkill,
	SwipeSlash,
	Buff
}

public enum TutorialCondition {
	NoTutorial,
	GeneralTutorial,
	TapTutorial,
	ShurikenTutorial,
	SwipeKillTutorial,
	BuffTutorial,
	CollectRubies,
	KillTutorial,
	/// <summary>
	/// The last five members carry explicit values 8 to 12, listed out of order. KillTutorial is 7,
	/// so every value stays unique.
	/// </summary>
	SlashAllTutorial = 12,
	AvoidEnemiesTutorial = 10,
	AvoidCollectTutorial = 8,
	SwipeTurnTutorial = 9,
	Ready = 11
}

public enum UISoundLibraryEnum {
	/// <summary>
	/// The member names mirror the static Play methods on UISoundLibrary.
	/// </summary>
	PlayDown,
	PlayUp,
	PlaySwipe,
	PlayProgress,
	PlayOkay,
	PlayCancel,
	PlayClose,
	PlayOpen,
	PlayWrong
}

public enum ZoomType {
	None,
	Jump,
	/// <summary>
	/// Handicam is 3 and Regular is 4, which leaves 2 unnamed.
	/// </summary>
	Handicam = 3,
	Regular
}
