// Stand-in for the GALTAZO back-end server: serves one API endpoint name under
// http://127.0.0.1:PORT/<name>/ and answers the routes AzureDataStore calls from a MockDataStore over
// shared sample data. Command line: --port N (default 5080), --endpoint NAME (default demo).
using System;
using System.Net;
using IXLANO.GALTAZO.Terminal.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace GaltazoApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 5080;
            string endpoint = "demo";

            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--port")
                    port = int.Parse(args[++i]);
                else if (args[i] == "--endpoint")
                    endpoint = args[++i];
            }

            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            // Reached only from this machine.
            builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));

            WebApplication app = builder.Build();

            ApiRoutes.Map(app.MapGroup("/" + endpoint), new BackEnd(MockData.Load()));

            // Any other endpoint name, or a route AzureDataStore does not call.
            app.MapFallback(context => Results.Text($"Unknown API endpoint or route: {context.Request.Path}", statusCode: StatusCodes.Status404NotFound).ExecuteAsync(context));

            Console.WriteLine($"GALTAZO API stand-in: http://127.0.0.1:{port}/{endpoint}/");
            app.Run();
        }
    }
}
