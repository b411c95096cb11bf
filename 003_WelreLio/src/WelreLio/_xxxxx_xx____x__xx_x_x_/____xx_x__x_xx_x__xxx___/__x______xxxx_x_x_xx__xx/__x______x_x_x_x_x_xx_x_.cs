/*
 * Plain data class with two integer properties and no behaviour.
 */
namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class __x______x_x_x_x_x_xx_x_
	{
		public int ___xxx__x_xx____x___xxxx { get; set; }
		public int __xxx___xx_xx_x__x__ { get; set; }
	}
}
