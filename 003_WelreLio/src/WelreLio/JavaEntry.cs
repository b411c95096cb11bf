/*
 * Plain data holder that groups an entry object with an index, a thought index, a position, an
 * optional date, three integer values and a Guid. EntryGuid is a public field, while every other
 * member is an auto-property.
 */
using System;

namespace WelreLio
{namespace _x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
public class JavaEntry {
        public int Index { get; set; }
        public int ThoughtIndex { get; set; }
        public int Position { get; set; }
        public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_ Entry { get; set; }
        public Nullable<DateTime> Date { get; set; }
        public int FirstValue { get; set; }
        public int SecondValue { get; set; }
        public int ThirdValue { get; set; }
        public System.Guid EntryGuid;
    }
}
}
