/*
 * Builds the HTML bodies of the registry's notification emails as concatenated strings, one method
 * per message. Every caller-supplied value passes through WebUtility.HtmlEncode before insertion,
 * so markup in a name or reason shows as text. The wording, body style and links are fixed
 * literals. The methods keep no state and send nothing; they only return the markup.
 */
using System.Net;

namespace Zaldetor.Web.UI.Commons.Client.Helpers.EmailTemplateHelper
{
    /// <summary>
    /// Has no fields, so one instance can build any number of messages.
    /// </summary>
    public class EmailTemplateHelper
    {
        /// <summary>
        /// Sent when a buyer application is accepted. The credentials are inserted encoded, so a
        /// password a&lt;b is written as a&amp;lt;b and still displays as a&lt;b.
        /// </summary>
        public string BuyerApplicationApproveEmail(string name, string username, string password)
        {
            // Each template is one long concatenation: a doctype, an empty head, a body with an
            // inline background and serif font stack, then paragraphs. Changing the shared style
            // means editing every method.
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear " + WebUtility.HtmlEncode(name) + ",</p>" +
                "<p>Thank you for your application to join the ZALDETOR Registry.</p>" +
                "<p>We are pleased to inform you that your application is accepted. " +
                "Your credentials are: </p>" +
                "<p>Username: " + WebUtility.HtmlEncode(username) + "</p>" +
                "<p>Password: " + WebUtility.HtmlEncode(password) + "</p>" +
                "<p>You can login at " +
                "<a href='https://registry.portal.example'>You can login at https://registry.portal.example</a></p>" +
                "<p>Information on how to get the most from our Registry can be found in our FAQs.</p>" +
                "<p>If you have any additional questions, please contact us on</p>" +
                "<p>support@registry-services.example.</p>" +
                "<br>" +
                "<p>Best,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Sent when a buyer application is rejected. The encoded reason sits in its own paragraph,
        /// and any line breaks in it collapse to spaces when the HTML renders.
        /// </summary>
        public string BuyerApplicationRejectionEmail(string name, string reason)
        {
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear " + WebUtility.HtmlEncode(name) + ",</p>" +
                "<p>Thank you for your application to join the ZALDETOR Registry.</p>" +
                "<p>Unfortunately, your application did not meet our assessment criteria and has been rejected.</p>" +
                "<p> " + WebUtility.HtmlEncode(reason) + "</p>" +
                "<p>Information of the assessment criteria and possible reasons for rejection can be found on our FAQs.</p>" +
                "<p>If you have any questions, please contact us on </p>" +
                "<p>support@registry-services.example.</p>" +
                "<br>" +
                "<p>Best,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Sent when a program manager account is created. It carries the same encoded username and
        /// password lines as the buyer approval mail, but points to a different portal.
        /// </summary>
        public string AddProgramManagerEmail(string name, string username, string password)
        {
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear " + WebUtility.HtmlEncode(name) + ",</p>" +
                "<p>Your application account was created. Your credentials are:</p>" +
                "<p>Username: " + WebUtility.HtmlEncode(username) + "</p>" +
                "<p>Password: " + WebUtility.HtmlEncode(password) + "</p>" +
                "<p>You can login at <a href='https://programmanager.portal.example'>https://programmanager.portal.example</a></p>" +
                "<p>If you have any questions, please, contact us on</p>" +
                "<p>program.contact@registry-services.example.</p>" +
                "<br>" +
                "<p>Best,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Notifies a program manager of a new project; only the name varies, and the message does
        /// not say which project.
        /// </summary>
        public string ProgramManagerAssignedEmail(string name)
        {
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear " + WebUtility.HtmlEncode(name) + ",</p>" +
                "<p>A new project was assigned to you.</p>" +
                "<br>" +
                "<p>Best,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Sent when a project application is preapproved. Besides the encoded credentials, it asks
        /// the owner to log in and supply more data.
        /// </summary>
        public string ProjectOwnerCredentialsEmail(string name, string username, string password)
        {
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear " + WebUtility.HtmlEncode(name) + ",</p>" +
                "<p>Thank you for your application to be part of the ZALDETOR Program.</a></p>" +
                "<p>We are pleased to inform you that your project application is preapproved.</a></p>" +
                "<p>To activate your Project requires more data input.</a></p>" +
                "<p>Your credentials are: </p>" +
                "<p>Username: " + WebUtility.HtmlEncode(username) + "</p>" +
                "<p>Password: " + WebUtility.HtmlEncode(password) + "</p>" +
                "<p>You can log in and provide further data at <a href='https://projectowner.portal.example'>https://projectowner.portal.example</a></p>" +
                "<p>If you have any questions, please contact us on</p>" +
                "<p>support@registry-services.example.</p>" +
                "<br>" +
                "<p>Best,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Rejection message for project applications; as in the buyer rejection, the encoded
        /// reason sits in a paragraph of its own.
        /// </summary>
        public string ProjectOwnerApplicationRejectionEmail(string name, string reason)
        {
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear " + WebUtility.HtmlEncode(name) + ",</p>" +
                "<p>Thank you for your application to join the ZALDETOR Program.</p>" +
                "<p>Unfortunately, your application did not meet our assessment criteria and your application was rejected.</p>" +
                "<p> " + WebUtility.HtmlEncode(reason) + "</p>" +
                "<p>If you believe that you can submit additional data that may alter this decision, or you have any questions, please contact us on</p>" +
                "<p>support@registry-services.example. </p>" +
                "<br>" +
                "<p>Best,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Takes no input and returns a fixed notice to administrators about a new buyer interest
        /// application.
        /// </summary>
        public string BuyerApplicationAdministratorEmail()
        {
            // Nothing is interpolated, so no encoding is needed and every call returns the same
            // text.
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear Administrator,</p>" +
                "<p>A new Buyer Interest Application was submitted. Please, check the details in the administrator panel.</p>" +
                "<br>" +
                "<p>Best,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Same fixed text as the buyer notice above, except for the application type it names.
        /// </summary>
        public string ProjectInterestApplicationAdministratorEmail()
        {
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear Administrator,</p>" +
                "<p>A new Project Interest Application was submitted. Please, check the details in the administrator panel.</p>" +
                "<br>" +
                "<p>Best,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Confirms a program manager's updated details; the name appears both in the greeting and
        /// in the list of updated fields.
        /// </summary>
        public string EditProgramManagerEmail(string name, string phone, string email)
        {
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear " + WebUtility.HtmlEncode(name) + ",</p>" +
                "<p>You account has been updated to:</p>" +
                "<p>Name: " + WebUtility.HtmlEncode(name) + "</p>" +
                "<p>Phone: " + WebUtility.HtmlEncode(phone) + "</p>" +
                "<p>Email: " + WebUtility.HtmlEncode(email) + "</p>" +
                "<br>" +
                "<p>Regards,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }

        /// <summary>
        /// Builds the buyer update message from a BuyerEmailModel, with each address and contact
        /// field on its own encoded line. The model must not be null, since each property is read
        /// directly.
        /// </summary>
        public string EditBuyerEmail(BuyerEmailModel buyerEmailModel)
        {
            return "<!DOCTYPE html>" +
                "<html>" +
                "<head>" +
                "</head>" +
                "<body style=\"background-color: #e9ecef; font-family: Cambria, Cochin, Georgia, Times, 'Times New Roman', serif;\">" +
                "<p>Dear " + WebUtility.HtmlEncode(buyerEmailModel.CompanyName) + ",</p>" +
                "<p>You account has been updated to:</p>" +
                "<p>" + WebUtility.HtmlEncode(buyerEmailModel.CompanyName) + "</p>" +
                "<p>Address</p>" +
                "<p>Address Line 1: " + WebUtility.HtmlEncode(buyerEmailModel.Line1) + "</p>" +
                "<p>Address Line 2: " + WebUtility.HtmlEncode(buyerEmailModel.Line2) + "</p>" +
                "<p>City: " + WebUtility.HtmlEncode(buyerEmailModel.City) + "</p>" +
                "<p>State: " + WebUtility.HtmlEncode(buyerEmailModel.State) + "</p>" +
                "<p>Country: " + WebUtility.HtmlEncode(buyerEmailModel.Country) + "</p>" +
                "<p>Contact Information</p>" +
                "<p>Contact Name: " + WebUtility.HtmlEncode(buyerEmailModel.ContactName) + "</p>" +
                "<p>Contact Phone: " + WebUtility.HtmlEncode(buyerEmailModel.ContactPhone) + "</p>" +
                "<p>Contact Email: " + WebUtility.HtmlEncode(buyerEmailModel.ContactEmail) + "</p>" +
                "<br>" +
                "<p>Regards,</p>" +
                "<p>Registry Services Ltd.</p>" +
                "</body>" +
                "</html>";
        }
    }
}
