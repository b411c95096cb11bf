/*
 * Plain holder for two integer properties with no behavior.
 */
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;


namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class _xx___xx_x__xxx___x___x
    {
        public int __xxx_xx_xx_xx_x_xx_x_x_ { get; set; }

        public int _______xxxx__x_xx__x_x__ { get; set; }
    }
}
