/*
 * Groups the horizontal canals joined to a vertical canal trace into levels by exact height. Each
 * FtVertCanalLevel works out its fitting type from its own canals plus its links to the vertical
 * canal. FtVertCanalData finds the outgoing traces, builds and sorts the levels, and marks the
 * lowest and highest as ends. It then gives every level the vertical canal and a common canal
 * type.
 */
using System;
using System.Collections.Generic;

using Galmeria.Acad;

using static Galmeria.Acad.ToolwareModule;
using Galmeria.Common.Nets;
using Galmeria.SCS;

namespace Galmeria.SCS
{
	public class FtVertCanalLevel : IComparable
	{
		private double _height;

		private List<ScsCanal> _canals = new List<ScsCanal>();


		private ScsCanal _vertCanal;
		private bool _isEnd;
		private ScsCanalTypeEnum _canalType;


		/// <summary>
		/// Orders by Height for the Sort in FillLevels. The argument is expected to be another
		/// level.
		/// </summary>
		public int CompareTo(object obj)
		{
			FtVertCanalLevel target = obj as FtVertCanalLevel;
			return this.Height.CompareTo(target.Height); 
		}

		public double Height { get { return _height; } set { _height = value; } }

		public ScsFittingTypeEnum FittingType
		{
			get
			{
				// An end joins the vertical canal once and a middle level twice. So an end with 1
				// canal gives 2, ANGLE; a middle with 1 gives 3, TRIPLE; a middle with 2 gives 4,
				// CROSS; a middle with 3 gives 5, NONE.
				int val = Canals.Count;

				if (IsEnd)
					val++;
				else
					val += 2;

				switch (val)
				{
					case 2: return ScsFittingTypeEnum.ANGLE;
					case 3: return ScsFittingTypeEnum.TRIPLE;
					case 4: return ScsFittingTypeEnum.CROSS;
					default: return ScsFittingTypeEnum.NONE;
				}
			}
		}

		public bool IsUp { get; set; }
		public bool IsDown { get; set; }
		public List<ScsCanal> Canals { get{ return _canals; } }

		public List<ScsCanal> OutCanals
		{
			get
			{
				// Adds the vertical canal the same number of times as FittingType counts it.
				List<ScsCanal> ret = new List<ScsCanal>(Canals);
				
				if (IsEnd)
					ret.Add(this.VertCanal);
				else
				{
					ret.Add(this.VertCanal);
					ret.Add(this.VertCanal);
				}

				return ret;
			}
		}

		public ScsCanalTypeEnum GetCanalsType()
		{
			// An empty list or mixed canal types both give NONE.
			if (Canals.Count == 0)
				return ScsCanalTypeEnum.NONE;

			var type = Canals[0].CanalType;

			foreach (ScsCanal can in Canals)
			{
				if (can.CanalType != type)
					return ScsCanalTypeEnum.NONE;
			}

			return type;
		}
        
        public ScsCanal VertCanal
        {
            get { return _vertCanal; }
            set { _vertCanal = value; }
        }

        public bool IsEnd
        {
            get { return _isEnd; }
            set { _isEnd = value; }
        }

        public ScsCanalTypeEnum LevelCanalType
        {
            get { return _canalType; }
            set { _canalType = value; }
        }
	}

	public class FtVertCanalData
	{
		public FtVertCanalData(AcadVerticalCanalTrace vTrace)
		{
			this._trace = vTrace;

			// Outgoing traces are filled only when the main joint exists.
			var join = NetService.GetMainObjectJoint(this._trace);
			if(join != null)
				FillOutTraces(join as Node);
			
			// Levels are built only when the vertical trace has exactly one canal. Otherwise
			// Levels stays empty and CanalType keeps its default.
			if(((ITraceObject)this._trace).CanalList.Count != 1)
				return;
			
			var can = ((ITraceObject)this._trace).CanalList[0] as ScsCanal;

				this._canalType = can.CanalType;
				FillLevels();
		}

		private void FillLevels()
		{
			this.Levels.Clear();

			foreach (ScsTrace tr in this._outTraces)
			{
				// Only the first canal of each outgoing trace is used.
				var can = ((ITraceObject)tr).CanalList[0] as ScsCanal;
				if(can == null) continue ;
				
				// For example, heights 0, 3000 and 3000 give two levels, the second with two
				// canals.
				var level = this.GetLevel(can.Height);
				level.Canals.Add(can);
			}

			this.Levels.Sort();

			var vertCanal = ((ITraceObject)this._trace).CanalList[0] as ScsCanal;

            // With one level, that level is both the lower and the upper end.
            if (Levels.Count > 0)
            {
                Levels[0].IsEnd = true;
                Levels[0].IsDown = true;

                Levels[Levels.Count - 1].IsEnd = true;
                Levels[Levels.Count - 1].IsUp = true;
            }

            foreach (FtVertCanalLevel level in Levels)
            {
                level.VertCanal = vertCanal;

                // A level keeps the vertical canal's type only when all its canals share it.
                if (this._canalType != level.GetCanalsType())
                    level.LevelCanalType = ScsCanalTypeEnum.NONE;
                else
                    level.LevelCanalType = this._canalType;
            }
		}

		private void FillOutTraces(Node node)
		{
			this.OutTraces.Clear();
			foreach (Node node1 in node.Nodes)
			{
				ScsTraceSegment scsTraceSegment = node1 as ScsTraceSegment;
				if (scsTraceSegment != null)
				{
					ScsTrace scsTrace = scsTraceSegment.RealTrace as ScsTrace;
					if (scsTrace != null)
						this.OutTraces.Add(scsTrace);
				}
			}
		}

		private AcadVerticalCanalTrace _trace;
		public AcadVerticalCanalTrace Trace
		{
			get
			{
				return this._trace;
			}
		}

		private List<ScsTrace> _outTraces = new List<ScsTrace>();
		public List<ScsTrace> OutTraces
		{
			get
			{
				return this._outTraces;
			}
		}


		private ScsCanalTypeEnum _canalType;
		public ScsCanalTypeEnum CanalType
		{
			get
			{
				return this._canalType;
			}
		}

		private List<FtVertCanalLevel> _levels = new List<FtVertCanalLevel>();
		public List<FtVertCanalLevel> Levels
		{
			get
			{
				return this._levels;
			}
		}


		private FtVertCanalLevel GetLevel(double height)
		{
			foreach (FtVertCanalLevel lev in this._levels)
			{
				// Heights must match exactly, as doubles, to share a level.
				if (lev.Height == height)
					return lev;
			}

			FtVertCanalLevel nLev = new FtVertCanalLevel();
			nLev.Height = height;
			this._levels.Add(nLev);
			return nLev;
		}

	}
}
