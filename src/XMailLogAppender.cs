/*
 * Adds the machine name to the mail subject before each send, skipping it when already present so
 * repeated sends don't stack suffixes.
 */
using log4net;
using System;

namespace XModify
{
    public class XMailLogAppender:log4net.Appender.SmtpAppender
    {
        protected override void SendEmail(string messageBody)
        {
            string suffix = string.Format("  -  {0}", Environment.MachineName);
            if (Subject == null || !Subject.EndsWith(suffix))
            {
                // A null Subject becomes just the separator and machine name.
                Subject = string.Format("{0}  -  {1}",Subject,Environment.MachineName);
            }
            base.SendEmail(messageBody);
        }
    }
}
