/*
 * One <foreach-param> block: its text with and without the opening tag, its direction filter,
 * defaulting to InputOutput, and generated code.
 */
namespace SPROCFunctions
{
    public class TemplateSection
    {
        public ParamDirections ParamDirection;
        public string Text;
        public string TextWithTags;
        public string FinishedCode;

        public TemplateSection()
        {
            this.ParamDirection = ParamDirections.InputOutput;
        }

        public enum ParamDirections
        {
            Input,
            Output,
            InputOutput,
        }
    }
}
