// Stand-in for Word (the outside program the code drives through its interop interfaces): it
// keeps the text typed into each document, paragraph by paragraph, and, when made visible,
// writes each document as a .docx file with DocumentFormat.OpenXml into the folder named by
// WORD_STANDIN_FOLDER (else the temp folder's "Word").
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using OpenXml = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word.StandIn
{
    public class WordApplication : Application
    {
        private readonly WordDocuments m_documents = new WordDocuments();
        private bool m_visible;

        public Documents Documents { get { return m_documents; } }

        /// <summary>Typing goes into the active (last added) document, as in Word.</summary>
        public Selection Selection { get { return m_documents.Active; } }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                if (value)
                {
                    foreach (WordDocument document in m_documents.All)
                    {
                        document.Save();
                    }
                }
            }
        }

        public static string OutputFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("WORD_STANDIN_FOLDER");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "Word") : folder;
            }
        }
    }

    public class WordDocuments : Documents
    {
        public readonly List<WordDocument> All = new List<WordDocument>();

        public WordDocument Active { get { return All.Count == 0 ? null : All[All.Count - 1]; } }

        public Document Add()
        {
            WordDocument document = new WordDocument();
            All.Add(document);
            return document;
        }
    }

    /// <summary>A document and the insertion point at its end.</summary>
    public class WordDocument : Document, Selection
    {
        private readonly List<string> m_paragraphs = new List<string>();
        private readonly StringBuilder m_current = new StringBuilder();

        public ParagraphFormat ParagraphFormat { get; set; }

        /// <summary>The file the document was last written to.</summary>
        public string FileName { get; private set; }

        public void TypeText(string Text)
        {
            m_current.Append(Text);
        }

        public void TypeParagraph()
        {
            m_paragraphs.Add(m_current.ToString());
            m_current.Clear();
        }

        public void Save()
        {
            Directory.CreateDirectory(WordApplication.OutputFolder);
            FileName = Path.Combine(WordApplication.OutputFolder, "Document" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".docx");
            List<string> paragraphs = new List<string>(m_paragraphs);
            if (m_current.Length > 0)
            {
                paragraphs.Add(m_current.ToString());
            }
            using (WordprocessingDocument package = WordprocessingDocument.Create(FileName, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = package.AddMainDocumentPart();
                OpenXml.Body body = new OpenXml.Body();
                foreach (string paragraph in paragraphs)
                {
                    // A typed "\n" is a line break inside the paragraph, as in Word.
                    OpenXml.Run run = new OpenXml.Run();
                    string[] lines = paragraph.Split('\n');
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (i > 0)
                        {
                            run.AppendChild(new OpenXml.Break());
                        }
                        run.AppendChild(new OpenXml.Text(lines[i]) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve });
                    }
                    body.AppendChild(new OpenXml.Paragraph(run));
                }
                main.Document = new OpenXml.Document(body);
                main.Document.Save();
            }
        }
    }
}
