using System;
using System.IO;
using SPROCFunctions;
using Xunit;

namespace SPROCFunctions.Tests
{
    public class TemplateTests
    {
        [Fact]
        public void ShippedLanguageIsListedAndItsSyntaxIsRead()
        {
            Template template = new Template(AppDomain.CurrentDomain.BaseDirectory);
            Assert.Contains("CSHARP", template.SynFiles.ToArray());

            template.GetKeywordsFromFile("CSHARP");
            Assert.Equal("/*", template.CommentStart);
            Assert.Equal("*/", template.CommentEnd);
            Assert.Equal("//", template.SingleLineComment);
            Assert.Equal("\"", template.StringStart);
            Assert.False(template.IgnoreCase);
            Assert.Contains("public", template.CodeKeywords.ToArray());
            Assert.Contains("while", template.CodeKeywords.ToArray());
        }

        [Fact]
        public void KeyTheFileLacksReadsAsEmptyAndKeywordsEndAtABlankLine()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "SQL.syn"), "[Syntax]\nSingleComment=--\n\n[Keywords]\nSELECT\nFROM\n\nnot-a-keyword\n");
            Template template = new Template(dir);
            template.GetKeywordsFromFile("SQL");
            Directory.Delete(dir, true);

            Assert.Equal("--", template.SingleLineComment);
            Assert.Equal("", template.CommentStart);
            Assert.True(template.IgnoreCase);
            Assert.Equal(new object[] { "SELECT", "FROM" }, template.CodeKeywords.ToArray());
        }
    }
}
