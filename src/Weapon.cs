/// <summary>
/// Five weapon kinds; as ints, MP5 is 0 and Rifle 4.
/// </summary>
public enum Weapon
{
    MP5,
    AK47,
    Sniper,
    Shotgun,
    Rifle
}
