namespace ElriLix.Geneva.WinCE.Tools
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    ///   Les méthodes d'extensions d'énumérations.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        ///   Retourner  <see cref = "EnumLocalizationAttribute" />.
        /// </summary>
        /// <param name = "enumerationValue">Valeur d'énumération.</param>
        /// <returns>L'attribut de localisation.</returns>
        private static EnumLocalizationAttribute GetLocalizationAttribute(this Enum enumerationValue)
        {
            string name = enumerationValue.ToString();
            Type type = enumerationValue.GetType();
            var members = type.GetMember(name);
            if (members != null && members.Length > 0)
            {
                var member = members[0];
                return (EnumLocalizationAttribute)Attribute.GetCustomAttribute(member, typeof(EnumLocalizationAttribute));
            }

            return null;
        }

        /// <summary>
        ///   Vérifier si l'élément énuméré est déclaré na comme valeur reconnue.
        /// </summary>
        /// <param name = "enumerationValue">Valeur d'énumération.</param>
        /// <returns>L'élément énuméré est déclaré ?</returns>
        private static bool IsEnumDeclared(this Enum enumerationValue)
        {
            return !string.IsNullOrEmpty(enumerationValue.ToString());
        }

        /// <summary>
        /// Retourner la  description de l'énumération.
        /// </summary>
        /// <param name="enumerationValue">Valeur d'énumération.</param>
        /// <returns>La description associée à la valeur énumérée.</returns>
        public static string GetDescription(this Enum enumerationValue)
        {
            string description = enumerationValue.ToString();

            // Parse the localization atttribute associated to the enumeration value.
            EnumLocalizationAttribute localizationAttribute = GetLocalizationAttribute(enumerationValue);
            if (localizationAttribute != null)
            {
                switch (localizationAttribute.LocalizationType)
                {
                    case EnumLocalizationType.ResourceName:
                        // Get the corresponding assembly.
                        Assembly assembly = enumerationValue.GetType().Assembly;
                        foreach (string resourceName in assembly.GetManifestResourceNames())
                        {
                            // Only string tables hold the names; other embedded files (scripts, images) are skipped.
                            if (!resourceName.EndsWith(".resources", StringComparison.Ordinal))
                            {
                                continue;
                            }

                            // Get the name of the resource file.
                            string resourceFileName = Path.GetFileNameWithoutExtension(resourceName);

                            // Get the resource manager matching the assembly and the file name.
                            ResourceManager enumerationResourceManager = new ResourceManager(resourceFileName, assembly);

                            // Extract the resource string matching the resource name.
                            string returnValue = enumerationResourceManager.GetString(localizationAttribute.Value);

                            // Return that value if the resource string if found.
                            if (!string.IsNullOrEmpty(returnValue))
                            {
                                description = returnValue;
                                break;
                            }
                        }

                        break;
                    case EnumLocalizationType.Description:
                        return localizationAttribute.Value;
                }
            }

            return description;
        }

        /// <summary>
        /// Enumère les éléments de l'enumération.
        /// </summary>
        /// <param name="enumeration">The enumeration.</param>
        /// <returns>Enumeration.</returns>
        public static IEnumerable<Enum> Enumerate(this Enum enumeration)
        {
            Type type = enumeration.GetType();
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo fi in fields)
            {
                // Retouren la valeur.
                yield return (Enum)fi.GetValue(enumeration);
            }
        }

        /// <summary>
        /// Parse une description de l'énumration.
        /// </summary>
        /// <param name="enumeration">The enumeration.</param>
        /// <param name="description">The description.</param>
        /// <returns>valeur parsée.</returns>
        public static Enum ParseDescription(this Enum enumeration, string description)
        {
            foreach (Enum item in enumeration.Enumerate())
            {
                // Retourner la valeur trouvée.
                if (item.GetDescription() == description)
                {
                    return item;
                }
            }

            // Elément non trouvé.
            return null;
        }

        /// <summary>
        /// Retourner la valeur énumérée de l'enumeration.
        /// <remarks>Recherche la première valeur correspondante trouvée.</remarks>
        /// </summary>
        /// <param name="enumeration">Enumeration.</param>
        /// <param name="description">Description de l'énumeration.</param> 
        /// <returns>Valeur énumérée.</returns>
        public static Enum FromDescription(this Enum enumeration, string description)
        {
            Enum value = enumeration.ParseDescription(description);
            if (value != null)
            {
                enumeration = value;
            }

            return enumeration;
        }

        /// <summary>
        /// Retourner la valeur énumérée de l'énumération.
        /// </summary>
        /// <param name="enumeration">Enumeration.</param>
        /// <param name="value">La valeur entière.</param>
        /// <returns>Valeur énumérée.</returns>
        public static Enum FromValue(this Enum enumeration, int value)
        {
            Type type = enumeration.GetType();
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in fields)
            {
                object fieldValue = fi.GetValue(null);
                if ((int)fieldValue == value)
                {
                    return (Enum)fieldValue;
                }
            }

            return enumeration;
        }

        /// <summary>
        /// Enumère les descriptions des énumérations.
        /// </summary>
        /// <param name="enumeration">L'énumération.</param>
        /// <returns>Collection de description.</returns>
        public static IEnumerable<string> EnumerateDescription(this Enum enumeration)
        {
            IEnumerable<Enum> enumerable = enumeration.Enumerate();
            return enumerable.Select(item => item.GetDescription());
        }
    }
}
