/*
 * Message carrying a title, a text and a severity; the severity defaults to Info when the
 * constructor is not given one.
 */
namespace ZenriDex.Core.Communication.Messages
{
    public class UserFeedbackMessage : Message
    {
        public UserFeedbackMessage(string title, string text, Severity severity = Severity.Info)
        {
            Title = title;
            Text = text;
            Severity = severity;
        }

        public string Title { get; set; }
        public string Text { get; set; }
        public Severity Severity { get; set; }

    }
}
