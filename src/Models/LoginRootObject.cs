/*
 * These are the shapes that Newtonsoft.Json fills from the authenticate reply. LoginRootObject
 * groups a status block, a SecureInfo block holding API_KEY, and a UserInfo block of account,
 * contact, company, access and billing fields. SystemInfo and SecureInfo are shared with
 * IdVerificationRootObject. Every field is a string or an object. Numbers, flags and dates
 * therefore arrive as text that callers must parse themselves. The snake_case property names match
 * the JSON keys directly.
 */
namespace GalviZa.Models
{
    public class SecureInfo
    {
        public SecureInfo()
        {
        }

        public string API_KEY { get; set; }
    }

    public class SystemInfo
    {
        public SystemInfo()
        {
        }

        public string message { get; set; }
        public string status { get; set; }
        /// <summary>
        /// The credit count is kept as text, so it must be parsed before any arithmetic, and a
        /// non-numeric value would fail only at that later step.
        /// </summary>
        public string credits { get; set; }
    }

    public class UserInfo
    {
        public UserInfo()
        {
        }

        public string user_id { get; set; }
        public string permission { get; set; }
        public string user_title { get; set; }
        public string user_firstname { get; set; }
        public string user_lastname { get; set; }
        public string user_emailaddress { get; set; }
        /// <summary>
        /// Declared as object, so any JSON token is accepted here, including null, a string or a
        /// number. It is stored as whatever type Json.NET picks for that token, and callers must
        /// check that type before use.
        /// </summary>
        public object email_otp { get; set; }
        public string user_homenumber { get; set; }
        public string user_worknumber { get; set; }
        public string user_mobilenumber { get; set; }
        public object mobile_otp { get; set; }
        public string user_idnumber { get; set; }
        public string user_company { get; set; }
        public string user_company_registration { get; set; }
        public string user_company_type { get; set; }
        public string user_company_vat { get; set; }
        public string user_address1 { get; set; }
        public string user_address2 { get; set; }
        public string user_suburb { get; set; }
        public string user_city { get; set; }
        public string user_postalcode { get; set; }
        public string user_accesskey { get; set; }
        /// <summary>
        /// The expiry is plain text, so comparing it with a clock needs an explicit parse, and the
        /// format is whatever the service sends.
        /// </summary>
        public string user_accesskey_expiry { get; set; }
        public string user_accesslevel { get; set; }
        public string user_status { get; set; }
        public string user_date_created { get; set; }
        public string user_date_lastseen { get; set; }
        public string user_password { get; set; }
        public string wsdl_enabled { get; set; }
        public string wsdl_apikey { get; set; }
        public object wsdl_accesskey { get; set; }
        public object wsdl_session { get; set; }
        public string wsdl_allow_concurrent { get; set; }
        public string wsdl_photoid_enable { get; set; }
        public string rest_apikey { get; set; }
        public string rest_key_creation { get; set; }
        public string user_credits { get; set; }
        /// <summary>
        /// Unlike user_credits, this is declared as object, so a null or non-string expiry still
        /// deserializes without error.
        /// </summary>
        public object user_credits_expiry { get; set; }
        public string user_postpaid { get; set; }
        public string user_postpaid_balance { get; set; }
        public string postpaid_limit { get; set; }
    }
    public class LoginRootObject
    {
        public LoginRootObject()
        {
        }

        public SystemInfo SystemInfo { get; set; }
        public SecureInfo SecureInfo { get; set; }
        public UserInfo UserInfo { get; set; }
    }
}
