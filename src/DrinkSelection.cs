/// <summary>
/// Drink flavour. DrinkMachine.ChangeFlavor(int) casts UI button values to it, so the order is
/// NONE 0, COLA 1, ORANGE 2, GRAPE 3.
/// </summary>
public enum DrinkSelection
{
    NONE,
    COLA,
    ORANGE,
    GRAPE
}
