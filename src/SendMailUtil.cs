/*
 * Sends one mail over SMTP with System.Net.Mail, taking the server, port and addresses from launch
 * parameters. It reports the outcome as text, either success or failed: followed by a reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 发日志邮件: 邮件服务器和收件人来自启动参数 (mailhost, mailport, mailfrom, mailto). 返回结果文字.
/// </summary>
public static class SendMailUtil
{
    public static string SendMail(string subject, string body, List<string> attachmentPaths)
    {
        string host = Super.GetXapParamByName("mailhost", string.Empty);
        string to = Super.GetXapParamByName("mailto", string.Empty);
        // Both host and recipient are required; the sender defaults to the recipient.
        if (string.IsNullOrEmpty(host) || string.IsNullOrEmpty(to))
        {
            return "failed: no mail server set (mailhost, mailto)";
        }
        int port;
        if (!int.TryParse(Super.GetXapParamByName("mailport", "25"), out port))
        {
            // A missing mailport gives 25, and a non-numeric one also falls back to 25.
            port = 25;
        }
        string from = Super.GetXapParamByName("mailfrom", to);
        try
        {
            using (MailMessage message = new MailMessage(from, to, subject, body))
            {
                if (null != attachmentPaths)
                {
                    for (int i = 0; i < attachmentPaths.Count; i++)
                    {
                        // Paths that do not exist are skipped without notice.
                        if (File.Exists(attachmentPaths[i]))
                        {
                            message.Attachments.Add(new Attachment(attachmentPaths[i]));
                        }
                    }
                }
                // The using blocks dispose the client and the message, and disposing the message
                // also releases the attachment files.
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    client.Send(message);
                }
            }
            return "success";
        }
        catch (Exception ex)
        {
            // Any failure, a malformed address included, is logged and returned as text instead of
            // being thrown.
            MUDebug.LogException(ex);
            return "failed: " + ex.Message;
        }
    }
}
