/*
 * Adds one double value to the two integers inherited from JavaAttribute.
 */
namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class __xxx_x_xxxxxx_xx_x_xx__:JavaAttribute
	{
		public double ______x____xxxx_x_xx__ { get; set; }
	}
}
