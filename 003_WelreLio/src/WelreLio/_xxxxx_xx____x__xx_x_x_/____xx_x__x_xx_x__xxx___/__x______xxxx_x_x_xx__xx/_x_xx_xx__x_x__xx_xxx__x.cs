/*
 * Extends JavaAttribute with a single string property and nothing else.
 */
namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class _x_xx_xx__x_x__xx_xxx__x: JavaAttribute
	{
		public string __x__x_x_xxx_xxxxxxxx_x_ { get; set; }
	}
}
