/*
 * Reads indexing values from XML, either from a file on disk or from an XMLBuilder document, and
 * extracts the first File element as text. Values are looked up only for the e-form index type;
 * any other type gives an empty string.
 */
using System;
using Vallator.DbXml;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DocumentIndexingConfig
{
	/// <summary>
	/// Utility Class
	/// </summary>
	public class DocumentIndexingConfigUtilityCls
	{
		#region Class PropertiesClass Properties
		
		public string			NewFolderName, DirectoryName;
		public string			LookInRegistry, IndexType;
		public string[]			LookInPaths;
		public DynaWindowSettings[] objDynaWindowSettings;

		//For Web-Service
		public static string			wsConfigFolderPath = "";
		public static string[]			strConfigFolderFileNames	=new string[0];

		//For XMLDatabase
		public static XMLBuilder		xbConfig = null;
		
		#endregion
		/// <summary>
		/// Get File Node From XML Builder
		/// </summary>
		public string GetNodeFromDatabase(XMLBuilder xmlDataBase)
		{
			string strXML	= "";			
			var doc			= new XmlDocument();
			var nav			= doc.CreateNavigator();
			// The document comes from the xmlDataBase parameter.
			XPathDocument xpathDoc = xmlDataBase.GetDocument();
			var writer		= nav.AppendChild();
			// The read-only XPath document is copied into an editable XmlDocument through the
			// navigator's writer. Closing the writer completes the copy before OuterXml is read.
			xpathDoc.CreateNavigator().WriteSubtree(writer);
			writer.Close();
			doc.LoadXml(nav.OuterXml.ToString());
			XPathNavigator navigator= doc.CreateNavigator();
			XPathExpression filenodeExpression = navigator.Compile(@"IndexingConfig/File");
			XPathNodeIterator iteratorForFileNodes = navigator.Select(filenodeExpression);
			while (iteratorForFileNodes.MoveNext())
			{
				// Only the first File under the IndexingConfig root is returned; with none, the
				// result stays empty.
				strXML	= iteratorForFileNodes.Current.OuterXml;
				break;
			}
			return strXML;
		}
		/// <summary>
		/// Create a stream file
		/// </summary>
		private MemoryStream GenerateStreamFromString(string value)
		{
			// Convert a string to stream
			return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(value));
		}
		/// <summary>
		/// Get Value from XML Document
		/// </summary>
		public string GetValueFromWS(string strIndexType,string strOutputType,string strXMLPath)
		{
			object objOutput;
			if (strIndexType.Trim().ToLower() == "e-form") 
			{
				using (Stream reader	= new FileStream(strXMLPath, FileMode.Open))
				{
				XElement xmlFile	= XElement.Load(reader);
				// Single requires exactly one element with that name anywhere in the file and
				// throws otherwise. For <Index><Number>42</Number></Index> and Number, the result
				// is 42.
				objOutput			= xmlFile.Descendants(strOutputType).Single().Value;
				reader.Close();
				}
			}
			else
			{
				objOutput = "";
			}

			return objOutput.ToString();
		}
		/// <summary>
		/// Get Value from XML Builder
		/// </summary>
		public string GetValueFromDatabase(string strIndexType, string strOutputType, XMLBuilder xbConfig)
		{
			object objOutput;
			if (strIndexType.Trim().ToLower() == "e-form") 
			{
				// Uses the xbConfig parameter, not the static field of the same name.
				XPathDocument xpathDoc	= xbConfig.GetDocument();
				XPathNavigator xpNav	= xpathDoc.CreateNavigator();
				// The output name becomes the last step of the path, so Number gives
				// IndexingConfig/File/Number.
				XPathExpression xpExp	= xpNav.Compile(@"IndexingConfig/File/" + strOutputType);
				XPathNavigator xpNode	= xpNav.SelectSingleNode(xpExp);
				objOutput				= xpNode != null ? xpNode.Value : "";
			}
			else
			{
				objOutput = "";
			}
			return objOutput.ToString();
		}

	}
}
