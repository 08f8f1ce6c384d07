// Stand-in for the baggage server (not the product's code): the legacy SOAP 1.1 ScannerService
// that the app's ScannerServiceClient (TBRSWCFConnector) calls. Document/literal wrapped in the
// http://tempuri.org/ namespace, parameters in DataContract XML, the ref SecurityToken sent back.
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;

namespace BelverixServer;

public static class SoapEndpoint
{
    /// <summary>BELVERIXScannerService.ScannerServicePath.</summary>
    public const string Path = "/BELVERIX/Soltetia.BELVERIX.MessageHandler/ScannerService/";
    const string Tns = "http://tempuri.org/";
    const string Env = "http://schemas.xmlsoap.org/soap/envelope/";

    public static async Task Handle(HttpContext ctx, Store store)
    {
        var doc = await XDocument.LoadAsync(ctx.Request.Body, LoadOptions.None, ctx.RequestAborted);
        var op = doc.Root?.Element(XName.Get("Body", Env))?.Elements().FirstOrDefault();
        if (op == null)
        {
            await Fault(ctx, "Client", "no SOAP body");
            return;
        }
        string name = op.Name.LocalName, token = Arg<string>(op, "SecurityToken");
        // Every operation but these passes the token by ref, so it comes back in the reply.
        bool refToken = name is not ("Login" or "GetAllowedUsers" or "Logout");
        object result = null;
        try
        {
            string user = refToken ? store.UserOf(token) : null;
            switch (name)
            {
                case "GetAllowedUsers": result = store.UserNames(); break;
                case "Login": result = store.Login(Arg<string>(op, "userName"), Arg<string>(op, "Password")); break;
                case "Logout": store.Logout(token); break;
                case "GetSecuritySettings": result = store.Rights(user); break;
                case "GetSettings": result = store.Settings(Arg<long>(op, "updateId")); break;
                case "GetTodaysFlightsByType": result = store.Flights(Arg<BELVERIXFlightTypeEnum?>(op, "FlightType"), null); break;
                case "GetTodaysFlightsFromULD": result = store.Flights(Arg<BELVERIXFlightTypeEnum?>(op, "FlightType"), Arg<string>(op, "ULDNr") ?? ""); break;
                case "GetBagsByFlightId": result = store.Bags(Arg<int>(op, "flightId"), Arg<long>(op, "updateId")); break;
                case "GetLocationsByFlightId": result = store.Locations(Arg<int>(op, "flightId"), Arg<long>(op, "UpdateId")); break;
                case "UpdateBagByFlightId": result = await store.UpdateBag(Arg<BELVERIXBagData>(op, "bag"), Arg<int>(op, "flightId"), user, null); break;
                case "UpdateLocationByFlightId": await store.UpdateLocation(Arg<BELVERIXLocationData>(op, "location"), Arg<int>(op, "flightId")); break;
                case "DeleteLocation": await store.DeleteLocation(Arg<BELVERIXLocationData>(op, "location"), Arg<bool>(op, "UnloadBags")); break;
                case "GetBaggageSubTypes": result = store.SubTypes(Arg<string>(op, "airlineCode")); break;
                default: await Fault(ctx, "Client", $"operation {name} is not served"); return;
            }
        }
        catch (AuthError e)
        {
            await Fault(ctx, "Client.Authentication", e.Message);
            return;
        }
        catch (ClientError e)
        {
            await Fault(ctx, "Client.InvalidArgument", e.Message);
            return;
        }

        var body = new MemoryStream();
        using (var w = XmlWriter.Create(body, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
        {
            w.WriteStartElement("s", "Envelope", Env);
            w.WriteStartElement("s", "Body", Env);
            w.WriteStartElement(name + "Response", Tns);
            if (result != null)
                new DataContractSerializer(result.GetType(), name + "Result", Tns).WriteObject(w, result);
            if (refToken)
                new DataContractSerializer(typeof(string), "SecurityToken", Tns).WriteObject(w, token);
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
        }
        ctx.Response.ContentType = "text/xml; charset=utf-8";
        await ctx.Response.Body.WriteAsync(body.ToArray());
    }

    /// <summary>The operation's parameter of that name, read as the client's DataContractSerializer wrote it.</summary>
    static T Arg<T>(XElement op, string name)
    {
        var e = op.Elements().FirstOrDefault(x => x.Name.LocalName == name);
        if (e == null) return default;
        using var r = e.CreateReader();
        return (T)new DataContractSerializer(typeof(T), e.Name.LocalName, e.Name.NamespaceName).ReadObject(r);
    }

    static Task Fault(HttpContext ctx, string code, string reason)
    {
        ctx.Response.StatusCode = 500;
        ctx.Response.ContentType = "text/xml; charset=utf-8";
        var s = XNamespace.Get(Env);
        var fault = new XElement(s + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Env),
            new XElement(s + "Body", new XElement(s + "Fault",
                new XElement("faultcode", "s:" + code),
                new XElement("faultstring", reason))));
        return ctx.Response.WriteAsync(fault.ToString(SaveOptions.DisableFormatting));
    }
}
