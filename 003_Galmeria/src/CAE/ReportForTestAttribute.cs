namespace Galmeria.CAE
{
    /// <summary>
    /// A svojstvo imeet avtomaticheski otobrajaemoe znachenie ispol'zuemoe pri testirovanie otcyetov
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class ReportForTestAttribute : System.Attribute
    {
    }
}
