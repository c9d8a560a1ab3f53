/*
 * Abstract base for consumer objects. It holds one static, replaceable calculator for nominal
 * current, plus helpers that add consumers to a list while skipping ones already present. Each
 * subclass supplies its own list of ConsumerData.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.Kit;

namespace Galmeria.CAE
{
	public abstract class CaeConsumer : ScsVerticalCableObject
	{
        public const int version = 11;      // Последняя версия файла


		#region Статические методы и свойства

		private static IConsumerPowerCalculator _powerCalculator;

		public static void AddUniq( List<CaeConsumer> consumers, CaeConsumer consumer )
		{
			// Duplicates are found with List.Contains, so a consumer that is already present
			// leaves the list unchanged.
			if( consumers.Contains( consumer ) )
			{
				return;
			}
			consumers.Add( consumer );
		}

		public static void AddUniqRange( List<CaeConsumer> consumers, List<CaeConsumer> addList )
		{
			foreach( CaeConsumer consumer in addList )
				AddUniq( consumers, consumer );
		}

		public static double CalcINom( double Pnom, PhaseCountEnum PhaseCount, double CosPhi, double KPD )
		{
			// With no calculator assigned, the nominal current comes out as 0 rather than raising
			// an error.
			if( PowerCalculator != null ) return PowerCalculator.CalcINom( Pnom, PhaseCount, CosPhi, KPD );
			return 0;
		}

		#endregion

		#region Функции класса потребителя

		public static IConsumerPowerCalculator PowerCalculator
		{
			get { return _powerCalculator; }
			set { _powerCalculator = value; }
		}

		public abstract List<ConsumerData> GetConsumerData();

		#endregion
	}
}
