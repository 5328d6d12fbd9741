// Sends a signed GET and prints the response's status code and body:
// dotnet run --project example -- URL CONSUMER_KEY CONSUMER_SECRET [name=value ...]
using Enough.OAuth;

if (args.Length < 3)
{
    Console.Error.WriteLine("usage: URL CONSUMER_KEY CONSUMER_SECRET [name=value ...]");
    return 1;
}
var parameters = args.Skip(3)
    .Select(argument => argument.Split('=', 2))
    .Select(pair => new KeyValuePair<string, string>(pair[0], pair.Length > 1 ? pair[1] : ""))
    .ToList();
var response = await OAuthHelper.GetAsync(args[0], args[1], args[2], parameters: parameters);
Console.WriteLine((int)response.StatusCode);
Console.WriteLine(await response.Content.ReadAsStringAsync());
return 0;
