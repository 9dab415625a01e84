using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Vallator.Toolkit.NaiveBayesianClassifier
{
    /// <summary>
    /// A sub-folder of the templates folder that documents are assigned to by the path of the files they were
    /// imported from: its <c>&lt;folder&gt;.folder.xml</c> lists regular expressions (<c>Path</c> elements); a file
    /// path that one of them matches belongs to the folder, whose name is the match's profile.
    /// </summary>
    public class AssignmentClassification
    {
        private const string STR_Path = "Path";

        private readonly List<Regex> pathPatterns = new List<Regex>();

        public AssignmentClassification(string folderPath)
        {
            UniquePath = folderPath;
        }

        internal string UniquePath { get; private set; }

        internal string Name
        {
            get { return Path.GetFileName(UniquePath); }
        }

        public bool LoadFromFile()
        {
            string filePath = UniquePath + Classifier.FolderXmlExtension;
            if (!File.Exists(filePath))
            {
                return false;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);
                foreach (XmlElement element in doc.DocumentElement.GetElementsByTagName(STR_Path))
                {
                    pathPatterns.Add(new Regex(element.InnerText, RegexOptions.IgnoreCase));
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool IsValid()
        {
            return pathPatterns.Count > 0;
        }

        public bool Matches(string path)
        {
            return !string.IsNullOrEmpty(path) && pathPatterns.Exists(r => r.IsMatch(path));
        }
    }
}
