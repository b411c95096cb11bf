using System;
using System.Collections.Generic;

#pragma warning disable SA1412

namespace WelreLio.valleren._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__
{
	/// <summary>
	/// A class representing the properties to import a brain from a file.
	/// </summary>
	public sealed class __xx____x____x_______xxx
    {
        /// <summary>
        /// The unique Id of welrelio.
        /// </summary>
        public Guid _x_xxxxx_x____x_xxx
        {
            get;
        }

        /// <summary>
        /// The title of welrelio.
        /// </summary>
        public string ___x__xx____x__x_xx__xxx
        {
            get;
        }

        /// <summary>
        /// The source for welrelio.
        /// </summary>
        public string _x_xxxxxxxx__x_x_____x_x
        {
            get;
        }

        /// <summary>
        /// True if welrelio is to be imported.
        /// </summary>
        public bool _xxxx__xx_x__x____x_xxx
        {
            get;
        }

        /// <summary>
        /// The list of related entries.
        /// </summary>
        public List<__xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_> _xxxx_x_________x__xxx_x
        {
            get;
        }

        private __xx____x____x_______xxx(Guid brainId, string title, string source, bool isImport, List<__xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_> entries)
        {
            _x_xxxxx_x____x_xxx = brainId;
            ___x__xx____x__x_xx__xxx = title;
            _x_xxxxxxxx__x_x_____x_x = source;
            _xxxx__xx_x__x____x_xxx = isImport;
            _xxxx_x_________x__xxx_x = entries;
        }

        /// <summary>
        /// Creates a new instance of <see cref="__xx____x____x_______xxx"/>.
        /// </summary>
        /// <param name="sourceName">The name of the source to be imported.</param>
        /// <returns>Creates a new instance of <see cref="__xx____x____x_______xxx"/>.</returns>
        public static __xx____x____x_______xxx _x__xxxx_xx________xxx(string sourceName)
        {
            return new __xx____x____x_______xxx(Guid.Empty, "", sourceName, false, new List<__xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_>());
        }

        /// <summary>
        /// Creates a new instance of <see cref="__xx____x____x_______xxx"/>.
        /// </summary>
        /// <param name="brainId">The unique Id of welrelio.</param>
        /// <param name="brainName">The name of welrelio.</param>
        /// <param name="relatedBrainId">The unique Id of the related brain.</param>
        /// <returns>Creates a new instance of <see cref="__xx____x____x_______xxx"/>.</returns>
        public static __xx____x____x_______xxx ___x_x__x_x___x_x______x(Guid brainId, string brainName, Guid relatedBrainId)
        {
            return new __xx____x____x_______xxx(
                brainId,
                brainName,
                "",
                true,
                new List<__xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_>()
                {
                    new __xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_(brainId, relatedBrainId, __xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.Medium)
                });
        }

        /// <summary>
        /// Creates a new instance of <see cref="__xx____x____x_______xxx"/>.
        /// </summary>
        /// <param name="brainId">The unique Id of welrelio.</param>
        /// <param name="brainName">The name of welrelio.</param>
        /// <param name="entries">The list of <see cref="__xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_"/>.</param>
        /// <returns>Creates a new instance of <see cref="__xx____x____x_______xxx"/>.</returns>
        public static __xx____x____x_______xxx ____xxx__xx____x____x___(Guid brainId, string brainName, List<__xx_xxxxx___xxxx_x__x_.__xx__xx_xx___xxx_xxxxx_> entries)
        {
            return new __xx____x____x_______xxx(brainId, brainName, "", true, entries);
        }

        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
