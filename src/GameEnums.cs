// The game's shared enums.
public enum MoneyType { Gold = 1, Diamond }

public enum EquipmentState { Lock, NoPurchase, NoAssembling, Assembling, Highest }

public enum WeaponGrade { D = 1, C, B, A, S }

public enum WeaponBuyState { NoBuy, IsBuy }

public enum UnlockCode { CLOSE, OPEN }

public enum NewPlayerLeadCode { NOT, OVER }

// The screen the Main scene opens on.
public enum UIName { Levels, Robots, FlashSale }

// WeaponStruct.weaponType; the same numbers as the emitter types below.
public enum WeaponTypeID { GUN = 1, LASER, MISSILE }

public enum SoundID { UI_Win, UI_Lose }

public enum WeaponEmitterType { NULLEmitter, GunEmitter, LaserEmitter, MissileEmitter }

// An emitter's state; HIGHEST is the top weapon grade (WeaponGrade.S).
public enum WeaponState { NORMAL, FIRE, RELOAD, HIGHEST = 5 }
