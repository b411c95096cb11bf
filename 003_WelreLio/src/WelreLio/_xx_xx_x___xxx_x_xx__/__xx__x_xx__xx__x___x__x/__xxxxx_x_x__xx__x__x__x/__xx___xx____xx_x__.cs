/*
 * Plain data holder with two integer auto-properties and no behaviour.
 */
namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
    public class __xx___xx____xx_x__
    {
        public int _____x__x_xx_xxxxx_xxx { get; set; }
        public int _x_x_x__x_x_x_xx_x_x__x { get; set; }
    }
}
