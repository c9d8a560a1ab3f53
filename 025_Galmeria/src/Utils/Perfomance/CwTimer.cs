using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Galmeria.Platform;
namespace Galmeria.Utils.Perfomance
{
	/// <summary>
	/// класс проведения экспериментов по скорости обработки операций 
	/// </summary>
	public class CwTimer
	{
		/// <summary>
		/// одно событие, отмеченно от предыдущих
		/// </summary>
		private class CwTimerEvent 
		{
			/// <summary>
			/// имя события
			/// </summary>
			public string Name { get; set; }
			/// <summary>
			/// время запуска
			/// </summary>
			public DateTime TimeStarted { get; set; }
		}
		/// <summary>
		/// список событий
		/// </summary>
		private List<CwTimerEvent> events;
		/// <summary>
		/// первое событие - запуск таймера
		/// </summary>
		private CwTimerEvent firstEvent;
		/// <summary>
		/// конструктор
		/// </summary>
		public CwTimer() {
			// Events are kept in order of addition; ShowResults measures each one against the one
			// before it, so this order gives the timeline.
			this.events = new List<CwTimerEvent>();
			// The start time is held apart from the list, so each report measures the first added
			// event from construction time.
			firstEvent = new CwTimerEvent(){
				Name = "Начало эксперимента",
				TimeStarted = DateTime.Now
			};
		}
		/// <summary>
		///  добавляет событие с заданным именем в таймер
		/// </summary>
		/// <param name="eventName">имя события</param>
		public void AddEvent(string eventName)
		{
			this.events.Add(new CwTimerEvent() { 
				Name = eventName,
				TimeStarted = DateTime.Now
			});
		}
		/// <summary>
		/// показывает результаты выполнения
		/// </summary>
		public void ShowResults() {
			//добовляем последнее событие
			this.events.Add(new CwTimerEvent()
			{
				Name = "Конец эксперимента",
				TimeStarted = DateTime.Now
			});
			//формируем сообщение
			var stsb = new System.Text.StringBuilder();
			// Each interval is the gap since the previous event, not since the start: events at 0
			// s, 2 s and 5 s show 2 and 3.
			var lastTime = firstEvent.TimeStarted;
			foreach (var item in events)
			{
				// DateTime.Now has limited resolution, so very short steps can show as zero
				// seconds.
				var time = item.TimeStarted - lastTime;
				stsb.AppendLine(String.Format("событие '{0}' ---время '{1}' ",item.Name, time.TotalSeconds));
				lastTime = item.TimeStarted;
			}
			// Every call appends another end event, so a second call also reports the gap since
			// the previous end.
			GalvaRio.Utils.MessageBox.Show(stsb.ToString());
		}
	}
}
