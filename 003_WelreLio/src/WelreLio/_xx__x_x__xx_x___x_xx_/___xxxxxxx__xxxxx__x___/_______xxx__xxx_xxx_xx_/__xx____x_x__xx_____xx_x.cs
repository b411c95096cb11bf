/*
 * Holds the outcome of one import as read-only values fixed at construction. The private
 * constructor forces creation through three factories. One builds a failure with an error text and
 * empty fields. The other two build successes, either with a single parent link or with a
 * caller-supplied link list.
 */
namespace WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._______xxx__xxx_xxx_xx_ {
  using System;
  using System.Collections.Generic;
  using WelreLio;
  using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
  using WelreLio._xx__xx__xxxx_xxxxx_xxx_;

  public sealed class __xx____x_x__xx_____xx_x {
    public Guid _xxx_xx_x____x_____xx_ { get; }
    public String ___xxx_xxx_x_x__x_____ { get; }
    public String _xx___x_xxxxx____x_x_xx_ { get; }
    public Boolean _xxx__xx_____xxx_xx_x_xx { get; }
    public List<_x_xxx_xx_x___xx___xx_x_> _xxxx_xx_______xx__xx__ { get; }

    private __xx____x_x__xx_____xx_x(Guid id, String name, String error, Boolean success, List<_x_xxx_xx_x___xx___xx_x_> links) {
      _xxx_xx_x____x_____xx_ = id;
      ___xxx_xxx_x_x__x_____ = name;
      _xx___x_xxxxx____x_x_xx_ = error;
      _xxx__xx_____xxx_xx_x_xx = success;
      _xxxx_xx_______xx__xx__ = links;
    }

    /// <summary>
    /// A failure has Guid.Empty, an empty name and an empty link list, never null.
    /// </summary>
    public static __xx____x_x__xx_____xx_x _xxx__x___x____xxx__(String error) { return new __xx____x_x__xx_____xx_x(Guid.Empty, "", error, false, new List<_x_xxx_xx_x___xx___xx_x_>()); }

    /// <summary>
    /// The single link points from id to parentId and always uses the same link kind.
    /// </summary>
    public static __xx____x_x__xx_____xx_x _x_xx_x___xxx_x___xx_x(Guid id, String name, Guid parentId) { return new __xx____x_x__xx_____xx_x(id, name, "", true, new List<_x_xxx_xx_x___xx___xx_x_>() { new _x_xxx_xx_x___xx___xx_x_(id, parentId, __xx___xxxx__xx_x_xxxx_.___x_xx___xx_xx____xxx____) }); }

    /// <summary>
    /// The given list is stored as is, so later changes to it by the caller show through.
    /// </summary>
    public static __xx____x_x__xx_____xx_x _x____xx_x__x_xxx_x__(Guid id, String name, List<_x_xxx_xx_x___xx___xx_x_> links) { return new __xx____x_x__xx_____xx_x(id, name, "", true, links); }
  }
} // namespace
