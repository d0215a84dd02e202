namespace MelriLix.Generics
{
    /// <summary>
    /// Unit conversion constants for navigational values.
    /// </summary>
    public static class NavigationalValues
    {
        public const float METER_PER_FEET = 0.3048f;
    }
}
