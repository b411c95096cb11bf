/*
 * Base record pairing an owner number with a type number; each subclass adds one typed value: a
 * double, an optional date, or text.
 */
using System;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    public class JavaAttribute
    {
        public int OwnerNumber { get; set; }
        public int TypeNumber { get; set; }
    }

    public class JavaNumberAttribute : JavaAttribute
    {
        public double Value { get; set; }
    }

    public class JavaDateAttribute : JavaAttribute
    {
        public DateTime? Value { get; set; }
    }

    public class JavaTextAttribute : JavaAttribute
    {
        public string Value { get; set; }
    }
}
