/*
 * Fills a text template with code for one stored procedure. The constructor lists the .syn syntax
 * files in a directory, GetKeywordsFromFile reads comment, string and case settings plus a keyword
 * list from one of them, and ProcessTemplateFile expands the tags in TemplateString. Callers set
 * TemplateString and load Sproc's parameters before processing; DataTypes and CodeVariables are
 * optional lookups for type and variable names. Each foreach block is repeated once per matching
 * parameter with its param tags filled in, then replaces its original text.
 */
using System;
using Ini;

namespace SPROCFunctions
{
    public class Template
    {
        public Sproc Sproc;
        /// <summary>
        /// Expects a table named datatype with columns sqlserver and code; the sqlserver match
        /// ignores case.
        /// </summary>
        public System.Data.DataSet DataTypes;
        /// <summary>
        /// Expects a table named CodeVars with columns ParamName and CodeVar; ParamName is compared
        /// case-sensitively with the name minus its @.
        /// </summary>
        public System.Data.DataSet CodeVariables;
        public System.Collections.ArrayList CodeKeywords;
        public System.Collections.ArrayList TemplateTags;
        public System.Collections.ArrayList SynFiles;
        
        public System.Collections.ArrayList templateSections;
        public System.Collections.ArrayList completedTemplateSections;
        public string TemplateString;
        /// <summary>
        /// Only set to false by a syntax file whose IgnoreCase is NO and never set back, so loading
        /// a later file keeps false.
        /// </summary>
        public bool IgnoreCase = true;
        public string SingleLineComment;
        public string CommentStart;
        public string CommentEnd;
        public string StringStart;
        public string StringEnd;

        private string appPath;

        public Template(string path)
        {
            appPath = path;
            this.Sproc = new Sproc();
            CodeKeywords = new System.Collections.ArrayList();
            SynFiles = new System.Collections.ArrayList();
            TemplateTags= new System.Collections.ArrayList();

            System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(appPath);

            foreach (System.IO.FileSystemInfo fsi in directoryInfo.GetFileSystemInfos())
            {
                if (fsi.Extension.ToLower() == ".syn")
                {
                    // Drops the four-character extension; the extension test is lower-cased, so
                    // 'SQL.SYN' also matches and is stored as 'SQL'.
                    SynFiles.Add(fsi.Name.Substring(0, fsi.Name.Length - 4));
                }
            }

            TemplateTags.Add("<foreach-param");
            TemplateTags.Add("</foreach-param");
            TemplateTags.Add("<param");
            TemplateTags.Add("<sproc-name");
        }

        public void GetKeywordsFromFile(string iniFile)
        {
            // Builds appPath, a backslash, the name and .syn, so the argument takes the
            // extension-less form stored in SynFiles.
            string fileName = appPath + "\\" + iniFile + ".syn";

            System.IO.StreamReader sr = new System.IO.StreamReader(fileName);
            bool foundKeywords = false;

            // The same file is read twice: through the Win32 profile calls for [Syntax] values,
            // each empty when missing and limited by a 255-character buffer, and line by line
            // below for keywords.
            Ini.IniFile ini = new Ini.IniFile(fileName);
            this.CommentStart = ini.IniReadValue("Syntax", "CommentStart");
            this.CommentEnd = ini.IniReadValue("Syntax", "CommentEnd");
            this.SingleLineComment = ini.IniReadValue("Syntax", "SingleComment");
            string ignCase = ini.IniReadValue("Syntax", "IgnoreCase");

            // Only NO, in any letter case, turns case-insensitivity off; empty or other values
            // leave the field unchanged.
            if (ignCase.ToUpper() == "NO")
            {
                this.IgnoreCase = false;
            }
            this.StringStart = ini.IniReadValue("Syntax", "StringStart");
            this.StringEnd = ini.IniReadValue("Syntax", "StringEnd");


            try
            {
                // Keywords are the trimmed lines after a header starting with [KEYWORDS, up to the
                // first blank line. Example: '[Keywords]', 'if', 'else', '', 'x' adds only 'if'
                // and 'else'.
                do
                {
                    // On an empty file ReadLine returns null and Trim throws; the empty catch ends
                    // reading and keeps keywords already added.
                    string keyWord = sr.ReadLine().Trim();

                    if (keyWord.ToUpper().StartsWith("[KEYWORDS"))
                    {
                        foundKeywords = true;
                        continue;
                    }

                    if (keyWord == "")
                        foundKeywords = false;

                    if (foundKeywords)
                        this.CodeKeywords.Add(keyWord);

                } while (sr.Peek() != -1);
            }
            catch
            {
                
            }
            finally
            {
                sr.Close();
            }
        }

        public string ProcessTemplateFile()
        {
            templateSections = new System.Collections.ArrayList();
            completedTemplateSections = new System.Collections.ArrayList();

            // Done first over the whole template, so the name also appears inside foreach blocks
            // before they are cut out.
            this.TemplateString = this.TemplateString.Replace("<sproc-name/>",this.Sproc.Name);

            //search for all foreach sections
            int pos = TemplateString.IndexOf("<foreach-param", 0);
            // Matches plain, -input and -output opening tags alike; the search restarts one
            // character past each match.
            while (pos != -1)
            {
                int posEnd = TemplateString.IndexOf("</foreach-param", pos);
                // posEnd is -1 when no closing tag follows, and that opening tag is skipped; the
                // section stops before the closing tag, which stays in the text.
                if (posEnd > 1 && posEnd > pos)
                {
                    string sec = TemplateString.Substring(pos, posEnd - pos);
                    TemplateSection ts = new TemplateSection();
                    // A plain <foreach-param keeps the default InputOutput, which includes every
                    // parameter.
                    if (sec.StartsWith("<foreach-param-input"))
                    {
                        ts.ParamDirection = TemplateSection.ParamDirections.Input;
                    }
                    if (sec.StartsWith("<foreach-param-output"))
                    {
                        ts.ParamDirection = TemplateSection.ParamDirections.Output;
                    }
                    ts.TextWithTags = sec;
                    // Cuts through the first '>', so '<foreach-param-input>' followed by a newline
                    // and 'x' leaves the newline and 'x', and the step below drops the newline.
                    sec = sec.Substring(sec.IndexOf(">") + 1, sec.Length - sec.IndexOf(">") - 1);
                    //take away the extra return line at the start of the section.
                    if (sec.StartsWith("\n"))
                    {
                        sec = sec.Substring(1, sec.Length - 1);
                    }
                    ts.Text = sec;
                    templateSections.Add(ts);
                }
                pos = TemplateString.IndexOf("<foreach-param", pos + 1);
            }

            //build each template section
            for (int i = 0; i < templateSections.Count; i++)
            {
                TemplateSection ts = (TemplateSection)templateSections[i];
                for (int j = 0; j < this.Sproc.Params.Count; j++)
                {
                    bool include = false;
                    Param sp = (Param)this.Sproc.Params[j];

                    //if input output, include the code
                    if (ts.ParamDirection == TemplateSection.ParamDirections.InputOutput)
                        include = true;

                    //if input type, check that the sp parameter type accepts input parameters.
                    if (ts.ParamDirection == TemplateSection.ParamDirections.Input)
                    {
                        // Input sections take only type 1 and output sections types 2 or 4; types
                        // such as 0 or 3 appear only in plain sections.
                        if (sp.Type == (int)Param.Types.SQL_PARAM_TYPE_INPUT)
                            include = true;
                    }

                    if (ts.ParamDirection == TemplateSection.ParamDirections.Output)
                    {
                        if (sp.Type == (int)Param.Types.SQL_PARAM_OUTPUT
                            || sp.Type == (int)Param.Types.SQL_PARAM_TYPE_OUTPUT)
                        {
                            include = true;
                        }
                    }

                    if (include)
                    {
                        // Each matching parameter appends one filled copy to FinishedCode; if none
                        // match, FinishedCode stays null and Replace later removes the block.
                        string code = ts.Text;
                        code = code.Replace("<param-name/>", sp.Name);
                        code = code.Replace("<param-size/>", sp.Length.ToString());

                        //if dataTypes have been set then convert the dataype code from the sprocs type to the code type provided
                        string convertedType = sp.DataType;
                        // The first matching row wins; otherwise the SQL Server type name is used
                        // as is. Example: 'int' with a row sqlserver=INT, code=Int32 gives Int32.
                        if (this.DataTypes != null)
                        {
                            if (this.DataTypes.Tables["datatype"].Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow dr in this.DataTypes.Tables["datatype"].Rows)
                                {
                                    if (sp.DataType.ToUpper() == dr["sqlserver"].ToString().ToUpper())
                                    {
                                        convertedType = dr["code"].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                        
                        code = code.Replace("<param-type/>", convertedType);

                        string variable = "";
                        if (this.CodeVariables != null)
                        {
                            if (this.CodeVariables.Tables["CodeVars"].Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow dr in this.CodeVariables.Tables["CodeVars"].Rows)
                                {
                                    if (sp.Name == dr["ParamName"].ToString())
                                    {
                                        variable = dr["CodeVar"].ToString();
                                        break;
                                    }
                                }
                            }
                        }

                        code = code.Replace("<param-var/>", variable);

                        ts.FinishedCode += code;
                    }
                }
                this.completedTemplateSections.Add(ts);
            }

            //insert the finished template sections into the template
            string finalTemplateString = this.TemplateString;

            //this for loop is done in reverse because sometimes one section is contained within another but we want the 
            //other section to be filled in first.
            for (int i = this.completedTemplateSections.Count - 1; i >= 0; i--)
            {
                TemplateSection ts = (TemplateSection)this.completedTemplateSections[i];
                // TextWithTags excludes the closing tag, so only the opening tag and body are
                // swapped; closing tags are stripped below.
                finalTemplateString = finalTemplateString.Replace(ts.TextWithTags, ts.FinishedCode);
            }

            // Newline-ending forms go first so a closing tag on its own line leaves no blank line;
            // bare forms then catch the rest.
            finalTemplateString = finalTemplateString.Replace("</foreach-param>\n", "");
            finalTemplateString = finalTemplateString.Replace("</foreach-param-input>\n", "");
            finalTemplateString = finalTemplateString.Replace("</foreach-param-output>\n", "");

            finalTemplateString = finalTemplateString.Replace("</foreach-param>", "");
            finalTemplateString = finalTemplateString.Replace("</foreach-param-input>", "");
            finalTemplateString = finalTemplateString.Replace("</foreach-param-output>", "");

            return finalTemplateString;
        }
    }
}
