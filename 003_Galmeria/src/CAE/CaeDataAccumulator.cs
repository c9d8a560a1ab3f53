using Galmeria.Acad;

namespace Galmeria.CAE
{
	/// <summary>
	/// Интерфейс аккумулятора данных.
	/// </summary>
	public abstract class CaeDataAccumulator
	{
        /// <summary>
		/// Заполнеие аккумулятора даных расчетными данными.
		/// </summary>
		/// <param name="net">Сеть.</param>
        public abstract void InitDataAccumulator(AcadNet net);
	}
}
