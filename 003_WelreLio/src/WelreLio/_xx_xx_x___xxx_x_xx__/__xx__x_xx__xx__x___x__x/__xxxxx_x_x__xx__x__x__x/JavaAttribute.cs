/*
 * Plain data holders: a base type with two integer properties, and three subclasses that each add
 * one value (a string, a nullable DateTime or a double), with no behaviour.
 */
using System;
using WelreLio.__xxx___xxxx_xxx_xxxx_xx;

namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
    public class JavaAttribute
    {
        public int ___xxxx__x___x_xx_x_xx { get; set; }
        public int _x_xxxxx__x____xx_x__xxx { get; set; }
    }

    public class ___xxx_xx_xxx_xxx_x___x : JavaAttribute
    {
        public string __xx__xxx_x___xxx_____ { get; set; }
    }

    public class ___x_x_xx_xx__x____x__x_ : JavaAttribute
    {
        public DateTime? ___x____x__xx__xx___x_x { get; set; }
    }

    public class ____xx_xxxx_xx_xxx___x__ : JavaAttribute
    {
        public double _xxx_x_x_x_x__xxxx_x_xx { get; set; }
    }
}
