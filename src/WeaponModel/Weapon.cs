namespace WeaponModel
{
    /// <summary>
    /// One store gun's economy: its attributes are indexed by the gun's upgrade index from
    /// PlayerPrefManager.
    /// </summary>
    public class Weapon
    {
        public WeaponAttribute[] weaponAtributes;
    }

    public class WeaponAttribute
    {
        public int PRICE;
    }
}
