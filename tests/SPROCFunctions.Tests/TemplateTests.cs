/*
 * Tests Template on its own: finding syntax files, reading a syntax file's comment markers, string
 * marker, case rule and keywords, and filling a template from a procedure, a translation table and
 * code variables. Each block tag repeats its body for its own set of parameters, and types are
 * translated only when DataTypes is set.
 */
using System;
using System.Data;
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

            // The syntax properties are filled only by this call, not by the constructor.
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
            // The directory is deleted before the asserts, so everything must already be read into
            // the Template.
            Template template = new Template(dir);
            template.GetKeywordsFromFile("SQL");
            Directory.Delete(dir, true);

            Assert.Equal("--", template.SingleLineComment);
            Assert.Equal("", template.CommentStart);
            // With no IgnoreCase entry in the file, IgnoreCase reads true.
            Assert.True(template.IgnoreCase);
            // The blank line ends the keyword list, so "not-a-keyword" after it is never read.
            Assert.Equal(new object[] { "SELECT", "FROM" }, template.CodeKeywords.ToArray());
        }
            // As frmMain.processTemplate joins them: the chosen procedure, the translation file and
        // the Code Variables table.
        [Fact]
        public void EachBlockTakesItsOwnParametersWithTranslatedTypesAndVariables()
        {
            Template template = new Template(AppDomain.CurrentDomain.BaseDirectory);
            template.Sproc = SprocTests.Load("Shop", "FindCustomer");
            template.DataTypes = new DataSet();
            template.DataTypes.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dt_trans", "CSharpTypes.xml"));
            template.CodeVariables = new DataSet();
            DataTable vars = template.CodeVariables.Tables.Add("CodeVars");
            vars.Columns.Add("ParamName");
            vars.Columns.Add("CodeVar");
            // Found has no row, so its <param-var/> comes out empty.
            vars.Rows.Add("Name", "name");
            vars.Rows.Add("Email", "email");
            string text = "<sproc-name/>:<foreach-param> <param-name/>(<param-size/>)</foreach-param>\n" +
                "<foreach-param-input>\nin <param-type/> <param-var/>\n</foreach-param-input>\n" +
                "<foreach-param-output>\nout <param-type/> <param-var/>;\n</foreach-param-output>\n";

            template.TemplateString = text;
            // Name(100) Found(1) Email(200) come from all three parameters; the input block keeps
            // Name only and the output block keeps Found and Email, giving "out bool ;" for Found;
            // nvarchar becomes string and bit becomes bool, and the newline straight after each
            // block tag is not kept.
            Assert.Equal("FindCustomer: Name(100) Found(1) Email(200)in string name\nout bool ;\nout string email;\n",
                template.ProcessTemplateFile());

            // Without a translation file the SQL types stay.
            template.DataTypes = null;
            // TemplateString is set again before the second run so it starts from the same text.
            template.TemplateString = text;
            Assert.Contains("in nvarchar name\nout bit ;\nout nvarchar email;\n", template.ProcessTemplateFile());
        }
    }
}
