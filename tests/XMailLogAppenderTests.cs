/*
 * Sending twice through an XMailLogAppender subclass must leave the machine name appended to the
 * subject only once, with delivery failures ignored.
 */
using System;
using System.Net.Mail;
using Xunit;

namespace XModify.Tests
{
    public class XMailLogAppenderTests
    {
        private class Appender : XMailLogAppender
        {
            public void Send()
            {
                // SmtpException is swallowed so only the subject change is tested.
                try { SendEmail("body"); } catch (SmtpException) { }
            }
        }

        [Fact]
        public void SubjectCarriesMachineNameOnce()
        {
            var appender = new Appender { SmtpHost = "localhost", Port = 1, From = "a@localhost", To = "b@localhost", Subject = "Alert" };
            appender.Send();
            appender.Send();
            Assert.Equal("Alert  -  " + Environment.MachineName, appender.Subject);
        }
    }
}
