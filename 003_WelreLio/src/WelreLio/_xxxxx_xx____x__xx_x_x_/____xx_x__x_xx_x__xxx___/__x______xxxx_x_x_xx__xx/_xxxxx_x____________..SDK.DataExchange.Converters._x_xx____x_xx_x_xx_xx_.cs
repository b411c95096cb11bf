/*
 * Holds two integers, a value of a type nested in _xx_x___x_______xxx__, and two Guids. It has no
 * logic, so every meaning comes from the code that sets these properties.
 */
using System;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class _x_xx____x_xx_x_xx_xx_
	{
		public int ___xx___x_xx__xx_____x_x { get; set; }
		public int _x__x__x_x______x__xx___ { get; set; }
		public _xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x _xx_xx____xx__xx__xx__x { get; set; }
		public Guid __xxxx_xxx__x_x__xxx_x_ { get; set; }
		public Guid __x___x____x___x_x_xx_x_ { get; set; }
	}
}
