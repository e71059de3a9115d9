/// <summary>
/// Forecast outcome in which Miss is zero, which makes Miss the default value.
/// </summary>
public enum ForecastStatus
{
    Miss = 0,
    Perfect = 1,
    NotForecast = 2
}
