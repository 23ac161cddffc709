namespace solroFen.Studio.Mobile.Json
{
    public class Chart : View
    {
        /// <summary>
        /// Required in C# initializers; ChartType is written as a bare int.
        /// </summary>
        public required ChartData Data {get;set;}
    }

    public class ChartData
    {
        public ChartType ChartType {get; set;}
    }
}
