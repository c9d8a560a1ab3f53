namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Тип привязки параметра.
    /// </summary>
    public enum ParameterBindingType
    {
        /// <summary>
        /// Параметр привязан к экземпляру.
        /// </summary>
        InstanceBinding,

        /// <summary>
        /// Параметр привязан к типу.
        /// </summary>
        TypeBinding
    }
}
