namespace ElriLix.Geneva.WinCE.Tools
{
    using System.Text;
    using System.Globalization;
    using System;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Méthodes de traitement de chaines de caractères.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// Convertir des lignes en un seul texte pour affichage dans une TextBox.
        /// </summary>
        /// <param name="lines">Lignes à afficher dans la TextBox.</param>
        /// <returns>Chaine de caractères associée au lignes.</returns>
        public static string ToMultilineText(this IEnumerable<string> lines)
        {
            StringBuilder builder = lines.Aggregate(
                new StringBuilder(),
                (bld, s) => (bld.Length == 0 ? bld : bld.Append(Environment.NewLine)).Append(s));

            return builder.ToString();
        }

        /// <summary>
        /// Convertir des lignes en un seul csv. Les élements sont separés par ",".
        /// </summary>
        /// <param name="lines">Lignes à afficher dans la TextBox.</param>
        /// <returns>Chaine de caractères associée au lignes.</returns>
        public static string ToCsvText(this IEnumerable<string> lines)
        {
            return lines.ToCsvText(", ");
        }

        /// <summary>
        /// Convertir des lignes en un seul csv. Les élements sont separés par un séparateur.
        /// </summary>
        /// <param name="lines">Lignes à afficher dans la TextBox.</param>
        /// <param name="separator">Séparateur.</param>
        /// <returns>Chaine de caractères associée au lignes.</returns>
        public static string ToCsvText(this IEnumerable<string> lines, string separator)
        {
            StringBuilder builder = lines.Aggregate(
                new StringBuilder(),
                (bld, s) => (bld.Length == 0 ? bld : bld.Append(separator)).Append(s));

            return builder.ToString();
        }

        /// <summary>
        /// Set all the first letter of each words in upper case, the others in lower case.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <returns>The text in pascal case.</returns>
        public static string ToPascalCase(this string text)
        {
            return text.ToPascalCase(CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Set all the first letter of each words in upper case, the others in lower case.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <param name="culture">The language to use.</param>
        /// <returns>The text in pascal case.</returns>
        /// <remarks>Keep upper CHAR when is preceded by a separator.</remarks>
        public static string ToPascalCase(this string text, CultureInfo culture)
        {
            // String null or empty do not need work around.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            // Verify the culture.
            if (culture == null)
            {
                culture = CultureInfo.CurrentUICulture;
            }

            // Work buffer.
            StringBuilder value = new StringBuilder(text.Length);

            // First CHAR of string is always setting in upper case.
            bool mustTransformUp = true;

            // Convert each CHAR to lower case, except if the precedente CHAR is a separator.
            foreach (char c in text.ToCharArray())
            {
                if (Char.IsSeparator(c) || Char.IsPunctuation(c) || Char.IsSymbol(c) || Char.IsWhiteSpace(c) || c == '\n' || c == '\r')
                {
                    // Separator is converted as the original CHAR.
                    mustTransformUp = true;
                    value.Append(c);
                }
                else if (mustTransformUp)
                    {
                        // The CHAR is the first of a word. It is converted to upper.
                        value.Append(Char.ToUpper(c, culture));
                        mustTransformUp = false;
                    }
                    else
                    {
                        value.Append(Char.ToLower(c, culture));
                    }
            }

            return value.ToString();
        }

        /// <summary>
        /// Convert byte array to string.
        /// </summary>
        /// <param name="data">Byte array to convert.</param>
        /// <returns>String.</returns>
        public static string DecodeToString(this byte[] data)
        {
            // Scan array to find the length.
            int length = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == 0)
                {
                    break;
                }

                length++;
            }

            // Decode string with the right length.
            return Encoding.Default.GetString(data, 0, length);
        }

        /// <summary>
        /// Convert byte array to string.
        /// </summary>
        /// <param name="data">Byte array to convert.</param>
        /// <param name="index">Index source of the convertion.</param>
        /// <returns>String.</returns>
        public static string DecodeToString(this byte[] data, int index)
        {
            // Scan array to find the length.
            int length =
                data.Skip(index).TakeWhile(b => b != 0).Count();

            // Decode string with the right length.
            return Encoding.Default.GetString(data, index, length);
        }

        /// <summary>
        /// Convert byte array to string.
        /// </summary>
        /// <param name="data">Byte array to convert.</param>
        /// <param name="encoding">Encoding using for convert bytes array into char array.</param>
        /// <returns>String.</returns>
        public static string DecodeToString(this byte[] data, Encoding encoding)
        {
            // Scan array to find the length.
            int length =
                data.TakeWhile(b => b != 0).Count();

            // Decode string with the right length.
            return encoding.GetString(data, 0, length);
        }

        /// <summary>
        /// Convert byte array to string.
        /// </summary>
        /// <param name="data">Byte array to convert.</param>
        /// <param name="index">Index source of the convertion.</param>
        /// <param name="encoding">Encoding using for convert bytes array into char array.</param>
        /// <returns>String.</returns>
        public static string DecodeToString(this byte[] data, int index, Encoding encoding)
        {
            // Scan array to find the length.
            int length =
                data.Skip(index).TakeWhile(b => b != 0).Count();

            // Decode string with the right length.
            return encoding.GetString(data, index, length);
        }

        /// <summary>
        /// Get a hash code that is independant of the platform. On Windows CE, string.GetHashCode(), sometimes fails randomly
        /// as different strings get the same hash.
        /// </summary>
        /// <param name="value">Value used to calculate its hash.</param>
        /// <returns>Hash code.</returns>
        public static int GetPlatformIndependantHashCode(this string value)
        {
            int hash = 17;
            foreach (char character in value)
            {
                hash = (hash * 7) + character.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Remplacer les caractère non autorisé dans un nom de fichier par un caractère spécifié.
        /// </summary>
        /// <param name="fileName">Nom du fichier traité.</param>
        /// <param name="alternativeChar">Caractère utilisé pour les remplacements.</param>
        /// <returns>Nom de fichier utilisable.</returns>
        public static string LegalizeFileName(this string fileName, char alternativeChar)
        {
            StringBuilder stringBuilder = new StringBuilder(fileName.Length);
            foreach (char c in fileName.ToCharArray())
            {
                if (c == '\\' || 
                    c == '/' || 
                    c == ':' || 
                    c == '*' || 
                    c == '?' || 
                    c == '\"' || 
                    c == '<' || 
                    c == '>' || 
                    c == '|')
                {
                    stringBuilder.Append(alternativeChar);
                }
                else
                {
                    stringBuilder.Append(c);
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Remplacer les caractère non autorisé dans un nom de fichier par '_'.
        /// </summary>
        /// <param name="fileName">Nom du fichier traité.</param>
        /// <returns>Nom de fichier utilisable.</returns>
        public static string LegalizeFileName(this string fileName)
        {
            return fileName.LegalizeFileName('_');
        }

        /// <summary>
        /// Efface la valeur d'un StringBuilder.
        /// </summary>
        /// <param name="builder">Le StringBuilder.</param>
        public static void Clear(this StringBuilder builder)
        {
            builder.Length = 0;
        }
    }
}
