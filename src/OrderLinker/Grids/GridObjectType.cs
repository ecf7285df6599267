/*
 * Enumerates grid object kinds with explicit values 1 through 15.
 */
namespace LanroTra.OrderLinker.Grids
{
    public enum GridObjectType
    {
        /// <summary>
        /// Numbering starts at 1, so an unset field's default 0 matches no member.
        /// </summary>
        BagelWithCheese = 1,
        BerryMuffin = 2,
        CheeseCake = 3,
        Coffee = 4,
        FruitTart = 5,
        Donut = 6,
        IceCream = 7,
        Latte = 8,
        Macaron = 9,
        MilkShake = 10,
        CoffeeAmericano = 11,
        Tiramisu = 12,
        Banana = 13,
        Muscle = 14,
        DonutHole = 15
    }
}
