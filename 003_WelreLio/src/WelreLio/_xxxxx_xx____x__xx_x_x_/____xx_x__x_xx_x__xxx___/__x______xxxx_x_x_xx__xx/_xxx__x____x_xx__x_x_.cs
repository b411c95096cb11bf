/*
 * Extends JavaAttribute with one nullable DateTime property and nothing else.
 */
using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class _xxx__x____x_xx__x_x_:JavaAttribute
	{
		public DateTime? _xxxxx_xx____xx__xx___x { get; set; }
	}
}
