/// <summary>
/// The kinds of weapon; the demo gives logs and food the kind okay.
/// </summary>
public enum weapontype {melee, pistol, smg, shotgun, okay};
