namespace Zentadex
{
    /// <summary>
    /// Brightness profile of the default colours; BusylightDefaults holds the values of each.
    /// </summary>
    enum BusylightBrigthness
    {
        High,
        Normal,
        Low
    }
}
