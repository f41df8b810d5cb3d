// Replacement of the records REST service that GalviZaServices talks to, for this machine only.
// State is kept in memory, seeded from users.json; every answer is computed from that state.
// Not rebuilt: the report PDFs, the purchase portal and the registration and reset web pages.
using System.Globalization;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();
var store = new Store(Path.Combine(AppContext.BaseDirectory, "users.json"));

app.MapPost("/restapi/authenticate", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    return store.Authenticate(form["email_address"], form["password"]);
});

// Every other call carries api_key: GET calls in the query, POST calls in the form body.
foreach (var name in new[] { "authentication_check", "user_info", "credits", "search_history", "transaction_history", "statement" })
{
    app.MapGet("/restapi/" + name, (HttpRequest request) =>
        store.Handle(name, request.Query.ToDictionary(field => field.Key, field => field.Value.ToString())));
}
foreach (var name in new[] { "update_profile", "idverify", "tinytrace", "consumertrace", "supertrace", "contacttoid" })
{
    app.MapPost("/restapi/" + name, async (HttpRequest request) =>
        store.Handle(name, (await request.ReadFormAsync()).ToDictionary(field => field.Key, field => field.Value.ToString())));
}

app.Run();

record Report(string Title, int Cost, string Field);

record Transaction(string ctransaction_id, string ctransaction_date, string ctransaction_user, string ctransaction_type,
    string ctransaction_amount, string ctransaction_application, string ctransaction_comment, string ctransaction_paid, DateTime At);

record Search(string id, string user_id, string date_time, string search_type, string search_parameter, string document_name, string log_id);

class User
{
    public string password { get; set; }
    public Dictionary<string, string> user { get; set; }

    public bool PostPaid
    {
        get { return user["user_postpaid"] == "1"; }
    }
}

class Store
{
    const decimal Price = 1.14m;

    static readonly Dictionary<string, Report> Reports = new Dictionary<string, Report>
    {
        ["idverify"] = new Report("RSA ID Verification Report", 3, "idnumber"),
        ["contacttoid"] = new Report("Contact to ID Number Trace", 5, "contact_number"),
        ["tinytrace"] = new Report("Tiny Trace Report", 5, "idnumber"),
        ["consumertrace"] = new Report("Consumer Trace Report", 9, "idnumber"),
        ["supertrace"] = new Report("Super Trace Report", 15, "idnumber"),
    };

    static readonly string[] ProfileFields =
    {
        "user_title", "user_firstname", "user_lastname", "user_homenumber", "user_worknumber", "user_mobilenumber",
        "user_address1", "user_address2", "user_suburb", "user_city", "user_postalcode"
    };

    readonly object gate = new object();
    readonly List<User> users;
    readonly Dictionary<string, User> keys = new Dictionary<string, User>();
    readonly List<Transaction> transactions = new List<Transaction>();
    readonly List<Search> searches = new List<Search>();

    public Store(string usersFile)
    {
        users = JsonSerializer.Deserialize<List<User>>(File.ReadAllText(usersFile));
    }

    static object Status(string status, string message, string credits = null)
    {
        return new { status, message, credits };
    }

    static string Now()
    {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    public object Authenticate(string email, string password)
    {
        lock (gate)
        {
            var user = users.FirstOrDefault(candidate =>
                string.Equals(candidate.user["user_emailaddress"], email, StringComparison.OrdinalIgnoreCase) && candidate.password == password);
            if (user == null)
            {
                return new { SystemInfo = Status("error", "Invalid email address or password") };
            }
            var key = Guid.NewGuid().ToString("N");
            keys[key] = user;
            return new
            {
                SystemInfo = Status("success", "Login Successful", Balance(user)),
                SecureInfo = new { API_KEY = key },
                UserInfo = user.user
            };
        }
    }

    public object Handle(string name, Dictionary<string, string> fields)
    {
        lock (gate)
        {
            string key;
            User user;
            if (!fields.TryGetValue("api_key", out key) || !keys.TryGetValue(key, out user))
            {
                return new { SystemInfo = Status("error", "Invalid API key. Please log in again.") };
            }
            var userId = user.user["user_id"];
            switch (name)
            {
                case "authentication_check":
                    return new { SystemInfo = Status("success", "API key accepted") };
                case "user_info":
                    return new { SystemInfo = Status("success", "User information"), SecureInfo = new { API_KEY = key }, UserInfo = user.user };
                case "update_profile":
                    foreach (var field in ProfileFields)
                    {
                        string value;
                        fields.TryGetValue(field, out value);
                        user.user[field] = value ?? string.Empty;
                    }
                    return new { SystemInfo = Status("success", "Profile updated successfully"), SecureInfo = new { API_KEY = key }, UserInfo = user.user };
                case "credits":
                    return new { SystemInfo = Status("success", "Balance", Balance(user)) };
                case "search_history":
                    return new
                    {
                        SystemInfo = Status("success", "Search history"),
                        SearchHistory = searches.Where(search => search.user_id == userId).Reverse().Take(50)
                    };
                case "transaction_history":
                    return new
                    {
                        SystemInfo = Status("success", "Transaction history"),
                        TransactionHistory = transactions.Where(row => row.ctransaction_user == userId).Reverse().Take(50)
                    };
                case "statement":
                    return new
                    {
                        SystemInfo = Status("success", "Statement"),
                        Statement = ThisMonth(userId)
                            .GroupBy(row => new { row.ctransaction_application, row.ctransaction_amount })
                            .Select(group => new
                            {
                                group.Key.ctransaction_application,
                                group.Key.ctransaction_amount,
                                count = group.Count().ToString(CultureInfo.InvariantCulture)
                            })
                    };
                default:
                    return RunReport(Reports[name], name, user, fields);
            }
        }
    }

    IEnumerable<Transaction> ThisMonth(string userId)
    {
        var now = DateTime.Now;
        return transactions.Where(row => row.ctransaction_user == userId && row.At.Year == now.Year && row.At.Month == now.Month);
    }

    /// <summary>
    /// Prepaid: the credits left. Post-paid: the Rand owed this month, credit units times 1.14.
    /// </summary>
    string Balance(User user)
    {
        if (!user.PostPaid)
        {
            return user.user["user_credits"];
        }
        var units = ThisMonth(user.user["user_id"]).Sum(row => int.Parse(row.ctransaction_amount, CultureInfo.InvariantCulture));
        return (units * Price).ToString("F2", CultureInfo.InvariantCulture);
    }

    object RunReport(Report report, string name, User user, Dictionary<string, string> fields)
    {
        string parameter;
        fields.TryGetValue(report.Field, out parameter);
        var userId = user.user["user_id"];
        if (!user.PostPaid)
        {
            var credits = int.Parse(user.user["user_credits"], CultureInfo.InvariantCulture);
            if (credits < report.Cost)
            {
                return new { SystemInfo = Status("error", string.Format("Insufficient credits: the {0} costs {1} credits", report.Title, report.Cost), Balance(user)) };
            }
            user.user["user_credits"] = (credits - report.Cost).ToString(CultureInfo.InvariantCulture);
        }

        var number = (transactions.Count + 1).ToString(CultureInfo.InvariantCulture);
        var document = string.Format("{0}_{1}_{2}", name, userId, number);
        transactions.Add(new Transaction(number, Now(), userId, "debit", report.Cost.ToString(CultureInfo.InvariantCulture),
            report.Title, parameter, user.PostPaid ? "0" : "1", DateTime.Now));
        searches.Add(new Search((searches.Count + 1).ToString(CultureInfo.InvariantCulture), userId, Now(), report.Title,
            parameter, document, number));

        return new
        {
            SystemInfo = Status("success", report.Title + " created", Balance(user)),
            Result = new { pdf = document + ".pdf" }
        };
    }
}
