using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Reads and writes the application files of a folder (a flash drive, a raw data folder): one signed
    /// <see cref="SecuredToutatisApplication"/> a file. Reading tells, for each application, whether its
    /// signature matches its content and whether the file could be read at all.
    /// </summary>
    public class ApplicationXmlSerializer
    {
        private const string ClassName = "AppXmlSerializer";
        private const string FileExtension = ".xml";

        private static readonly XmlSerializer SecuredSerializer = new XmlSerializer(typeof(SecuredToutatisApplication));
        private static readonly XmlSerializer ApplicationSerializer = new XmlSerializer(typeof(ToutatisApplication));

        private readonly ILogger _logger;
        private readonly string _folder;
        private List<ToutatisApplication> _applications;

        /// <summary>
        /// Creates the serializer of the application files of a folder.
        /// </summary>
        public ApplicationXmlSerializer(ILogger logger, string folder)
        {
            _logger = logger;
            _folder = folder;
        }

        /// <summary>
        /// Applications of the folder, read once and kept until <see cref="ForceRefreshOfApplicationsList"/>.
        /// </summary>
        public IEnumerable<ToutatisApplication> ReadApplications()
        {
            if (_applications == null)
            {
                _applications = Directory.Exists(_folder)
                    ? Directory.GetFiles(_folder, "*" + FileExtension).OrderBy(file => file).Select(ReadApplication).ToList()
                    : new List<ToutatisApplication>();
            }
            return _applications;
        }

        /// <summary>
        /// Makes the next <see cref="ReadApplications"/> read the folder again.
        /// </summary>
        public void ForceRefreshOfApplicationsList()
        {
            _applications = null;
        }

        /// <summary>
        /// Writes the application, signed, to the file of its name.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="overwrite">Whether an existing file of that name is replaced.</param>
        public SerializerError Save(ToutatisApplication application, bool overwrite)
        {
            var path = Path.Combine(_folder, GetFileName(application.Name));
            try
            {
                if (File.Exists(path))
                {
                    if ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        return SerializerError.ReadOnly;
                    if (!overwrite)
                        return SerializerError.AccessForbidden;
                }
                Directory.CreateDirectory(_folder);
                var secured = new SecuredToutatisApplication
                {
                    ToutatisApplication = application,
                    ApplicationSignature = new XmlSignature(ComputeSignCode(application))
                };
                using (var writer = new StreamWriter(path, false))
                {
                    SecuredSerializer.Serialize(writer, secured);
                }
                _applications = null;
                return SerializerError.NoError;
            }
            catch (UnauthorizedAccessException exception)
            {
                _logger.Log(LoggerSeverity.Error, "SER", "{0}.Save: '{1}' access error {2}", ClassName, path, exception.Message);
                return SerializerError.AccessForbidden;
            }
            catch (Exception exception)
            {
                _logger.Log(LoggerSeverity.Error, "SER", "{0}.Save: '{1}' error {2}", ClassName, path, exception.Message);
                return SerializerError.Serialization;
            }
        }

        private ToutatisApplication ReadApplication(string path)
        {
            try
            {
                using (var reader = XmlReader.Create(path, new XmlReaderSettings { ProhibitDtd = true, XmlResolver = null }))
                {
                    var secured = (SecuredToutatisApplication)SecuredSerializer.Deserialize(reader);
                    var application = secured.ToutatisApplication;
                    if (application == null)
                        return Corrupted(path);
                    application.IsSignatureValid = secured.ApplicationSignature != null &&
                                                   secured.ApplicationSignature.SignCode == ComputeSignCode(application);
                    return application;
                }
            }
            catch (Exception exception)
            {
                _logger.Log(LoggerSeverity.Error, "SER", "{0}.ReadApplication: '{1}' error {2}", ClassName, path, exception.Message);
                return Corrupted(path);
            }
        }

        private static ToutatisApplication Corrupted(string path)
        {
            return new ToutatisApplication { Name = Path.GetFileNameWithoutExtension(path), IsCorrupted = true };
        }

        /// <summary>
        /// Sign code of an application: the first 32 bits of the SHA-1 of its XML, as its file gives it back (a list
        /// left null is read back empty), so that the export and the import sign the same content.
        /// </summary>
        private static int ComputeSignCode(ToutatisApplication application)
        {
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            using (var readBack = new StringWriter(CultureInfo.InvariantCulture))
            {
                ApplicationSerializer.Serialize(writer, application);
                ApplicationSerializer.Serialize(readBack, ApplicationSerializer.Deserialize(new StringReader(writer.ToString())));
                return unchecked((int)uint.Parse(readBack.ToString().ComputeHash().Substring(0, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            }
        }

        private static string GetFileName(string applicationName)
        {
            var invalid = Path.GetInvalidFileNameChars();
            return new string(applicationName.Select(c => invalid.Contains(c) ? '_' : c).ToArray()) + FileExtension;
        }
    }
}
