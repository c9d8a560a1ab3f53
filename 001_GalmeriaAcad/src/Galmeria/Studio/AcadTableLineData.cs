/*
 * Serializable table row: an ordered list of text fields filled through AddField, plus a row
 * colour held as four bytes that default to opaque black (alpha 255; red, green and blue 0).
 */
using System;
using System.Collections.Generic;
using Galmeria.Utils;

namespace Galmeria.Studio
{
    [Serializable()]
    public class AcadTableLineData
    {
        public void AddField(String str)
        {
            Fields.Add(str);
        }
        public List<String> Fields { get { return _fields; } }
        /// <summary>
        /// A new CwColor is built from the channel bytes on each read, so changing a channel
        /// affects only later reads.
        /// </summary>
        public CwColor RowColor { get { return new CwColor(ColorA, ColorR, ColorG, ColorB); } }

        public byte ColorB
        {
            get { return _colorB; }
            set { _colorB = value; }
        }

        public byte ColorG
        {
            get { return _colorG; }
            set { _colorG = value; }
        }

        public byte ColorR
        {
            get { return _colorR; }
            set { _colorR = value; }
        }

        public byte ColorA
        {
            get { return _colorA; }
            set { _colorA = value; }
        }
        List<String> _fields = new List<String>();
        byte _colorB = 0;
        byte _colorG = 0;
        byte _colorR = 0;
        byte _colorA = 255;
    }

}
