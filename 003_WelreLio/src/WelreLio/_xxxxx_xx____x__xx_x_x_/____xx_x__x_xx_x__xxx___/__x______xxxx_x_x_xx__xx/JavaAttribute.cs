/*
 * Base class with two integer properties, inherited by three other classes in this folder.
 */
namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class JavaAttribute
	{
		public int _xxxx__xx_xx__xxx_xx { get; set; }
		public int ___xxx_xxxx_xx__xx_xxxx { get; set; }
	}
}
