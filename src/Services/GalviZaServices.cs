using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using GalviZa.Models;

namespace GalviZa.Services
{
    /// <summary>
    /// Static wrapper around the REST API. Each call builds a new RestClient, runs synchronously,
    /// and deserializes the response body into a model. These calls block, so keep them off the UI
    /// thread.
    /// </summary>
    public static class GalviZaServices
    {
        //service URL, or GALVIZA_SERVICE_URL where that is set
        private static readonly string ServiceURL = System.Environment.GetEnvironmentVariable("GALVIZA_SERVICE_URL") ?? "https://api.records-service.example/restapi/";

  
        // fetch authentication token
        public static LoginRootObject Login(string email, string password)
        {
            // Endpoints are relative to ServiceURL. The trailing slash lets resource names like
            // "authenticate" append directly to it.
            var client = new RestClient(ServiceURL);
            // This is the only call without an api_key. The key it returns in SecureInfo is what
            // the other calls send as Settings.Api.
            var request = new RestRequest("authenticate", Method.POST);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("email_address", email);
            request.AddParameter("password", password);
            // Execute does not throw on HTTP errors. A failed request shows up through
            // response.Content, so every caller must check the returned object.
            IRestResponse response = client.Execute(request);
            // Newtonsoft gives null for empty content, so the whole root object can be null. Parts
            // like SystemInfo or UserInfo can also be null when the body lacks them.
            return JsonConvert.DeserializeObject<LoginRootObject>(response.Content);
        }

        //fetch search history
        public static SearchHistoryRootObject GetSearchHistory()
        {
            var client = new RestClient(ServiceURL);
            var request = new RestRequest("search_history", Method.GET);
            request.AddHeader("Accept", "application/json");
            // For GET, RestSharp puts api_key in the query string. For the POST calls below, it
            // goes in the form body.
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            // The result can be null or partly filled, as with Login.
            return JsonConvert.DeserializeObject<SearchHistoryRootObject>(response.Content);
        }

        //fetch transaction history
        public static TransactionHistoryRootObject GetTransactionHistory()
        {
            var client = new RestClient(ServiceURL);
            var request = new RestRequest("transaction_history", Method.GET);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<TransactionHistoryRootObject>(response.Content);
        }

        //fetch statement
        public static StatementRootObject GetStatement()
        {
            var client = new RestClient(ServiceURL);
            var request = new RestRequest("statement", Method.GET);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<StatementRootObject>(response.Content);
        }

        //fetch id verification
        public static IdVerificationRootObject FetchIdVerificationReport(string idNumber)
        {
            var client = new RestClient(ServiceURL);
            // POST sends the ID number in the form body rather than the URL.
            var request = new RestRequest("idverify", Method.POST);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            request.AddParameter("idnumber", idNumber); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            // For a report call, the generated PDF comes back in Result.pdf. SystemInfo holds the
            // status and message to check first.
            return JsonConvert.DeserializeObject<IdVerificationRootObject>(response.Content);
        }

        //fetch consumer trace verification
        public static ConsumerTraceRootObject FetchConsumerTraceReport(string idNumber)
        {
            var client = new RestClient(ServiceURL);
            // This follows the same request shape as idverify, only the resource differs. The
            // report type is chosen purely by resource name.
            var request = new RestRequest("consumertrace", Method.POST);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            request.AddParameter("idnumber", idNumber); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<ConsumerTraceRootObject>(response.Content);
        }

        //fetch contact number verification
        public static ContactNumberVerificationRootObject FetchContactNumberVerificationReport(string contactNumber)
        {
            var client = new RestClient(ServiceURL);
            // Unlike the other checks, this one sends a contact number under "contact_number"
            // instead of "idnumber".
            var request = new RestRequest("contacttoid", Method.POST);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            request.AddParameter("contact_number", contactNumber); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<ContactNumberVerificationRootObject>(response.Content);
        }

        //fetch super trace report
        public static SuperTraceRootObject FetchSuperTraceReport(string idNumber)
        {
            var client = new RestClient(ServiceURL);
            var request = new RestRequest("supertrace", Method.POST);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            request.AddParameter("idnumber", idNumber); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<SuperTraceRootObject>(response.Content);
        }

        //fetch tiny trace report
        public static TinyTraceRootObject FetchTinyTraceReport(string idNumber)
        {
            var client = new RestClient(ServiceURL);
            var request = new RestRequest("tinytrace", Method.POST);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            request.AddParameter("idnumber", idNumber); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<TinyTraceRootObject>(response.Content);
        }

        //fetch credits
        public static CreditsRootObject CheckPrepaidBalance()
        {
            var client = new RestClient(ServiceURL);
            // The balance comes back as strings in SystemInfo.credits or the UserInfo credit
            // fields. Parse it before doing any arithmetic.
            var request = new RestRequest("credits", Method.GET);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<CreditsRootObject>(response.Content);
        }

        //fetch authentication check
        public static AuthenticationRootObject AuthenticationCheck()
        {
            var client = new RestClient(ServiceURL);
            // Uses the stored api_key to check whether it is still accepted. Use this to decide
            // whether the user must sign in again.
            var request = new RestRequest("authentication_check", Method.GET);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<AuthenticationRootObject>(response.Content);
        }

        //fetch user info
        public static ProfileRootObject GetUserInfo()
        {
            // Returns the current profile. UpdateProfile returns the same ProfileRootObject shape.
            var client = new RestClient(ServiceURL);
            var request = new RestRequest("user_info", Method.GET);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<ProfileRootObject>(response.Content);
        }

        //update user profile
        public static ProfileRootObject UpdateProfile(Dictionary<string, string> userInfo)
        {
            // userInfo must hold all eleven keys read below. A missing key throws
            // KeyNotFoundException before any request is sent.
            var client = new RestClient(ServiceURL);
            var request = new RestRequest("update_profile", Method.POST);
            request.AddHeader("Accept", "application/json");
            request.AddParameter("api_key", Settings.Api); // adds to POST or URL querystring based on Method
            // The dictionary keys, such as "Title", map to the API's user_ field names. Renaming
            // either side breaks the update.
            request.AddParameter("user_title", userInfo["Title"]);
            request.AddParameter("user_firstname", userInfo["FirstName"]);
            request.AddParameter("user_lastname",userInfo["LastName"]);
            request.AddParameter("user_homenumber",userInfo["HomeTelephone"]);
            request.AddParameter("user_worknumber",userInfo["WorkTelephone"]);
            request.AddParameter("user_mobilenumber",userInfo["Mobile"]);
            request.AddParameter("user_address1",userInfo["Address1"]);
            request.AddParameter("user_address2",userInfo["Address2"]);
            request.AddParameter("user_suburb",userInfo["Suburb"]);
            request.AddParameter("user_city",userInfo["City"]);
            request.AddParameter("user_postalcode", userInfo["PostalCode"]);

            // Every field is sent on each call, so a blank value overwrites the stored one rather
            // than leaving it unchanged.
            IRestResponse response = client.Execute(request);
            return JsonConvert.DeserializeObject<ProfileRootObject>(response.Content);
        }
    }
}
