/*
 * Hosts the web app in memory through WebApplicationFactory and calls its endpoints over HTTP.
 * Each test first writes rows straight to the database with Seed, then reads them back through the
 * API. This only works if AppDbContext and the app share one database. Lists are compared only on
 * the seeded ids, so other rows already stored do not matter.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using WelvoTec.Data;
using WelvoTec.Data.Models;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace WelvoTec.Tests
{
    public class ApiTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly HttpClient client;

        /// <summary>
        /// xUnit builds a new instance for each test, so headers added to this client stay within
        /// one test.
        /// </summary>
        public ApiTests(WebApplicationFactory<Program> factory) => client = factory.CreateClient();

        // Saved one by one, so that a list in insertion order fails.
        private static T[] Seed<T>(params T[] rows) where T : class
        {
            using var db = new AppDbContext();
            // The tests read each row's Id after saving, so the array they get back is the one
            // they passed in.
            foreach (var row in rows) { db.Add(row); db.SaveChanges(); }
            return rows;
        }

        [Fact]
        public async Task NewsListIsNewestFirst()
        {
            var s = Seed(new News { PrintDate = new DateTime(2001, 1, 1) }, new News { PrintDate = new DateTime(2002, 1, 1) });
            var ids = (await client.GetFromJsonAsync<News[]>("/news")).Select(x => x.Id);
            // Intersect keeps the server's order. For a 2001 row with id 7 and a 2002 row with id
            // 8, the result must be {8, 7}.
            Assert.Equal(new[] { s[1].Id, s[0].Id }, ids.Intersect(new[] { s[0].Id, s[1].Id }));
        }

        [Fact]
        public async Task NewsByIdFindsKnownAnswers404Otherwise()
        {
            var s = Seed(new News { PrintDate = new DateTime(2003, 4, 5) });
            Assert.Equal(s[0].PrintDate, (await client.GetFromJsonAsync<News>($"/news/{s[0].Id}")).PrintDate);
            // Id 0 is expected to match no row.
            Assert.Equal(404, (int)(await client.GetAsync("/news/0")).StatusCode);
            Assert.Equal(404, (int)(await client.GetAsync("/news/abc")).StatusCode);
        }

        [Fact]
        public async Task JobsListIsNewestFirstWithCorsOpen()
        {
            var s = Seed(new Job { Posted = new DateTime(2001, 1, 1) }, new Job { Posted = new DateTime(2002, 1, 1) });
            // Sending an Origin header makes the request cross-origin, so the CORS header can be
            // checked.
            client.DefaultRequestHeaders.Add("Origin", "http://elsewhere.test");
            var response = await client.GetAsync("/jobs");
            // Single requires exactly one header value.
            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
            var ids = (await response.Content.ReadFromJsonAsync<Job[]>()).Select(x => x.Id);
            Assert.Equal(new[] { s[1].Id, s[0].Id }, ids.Intersect(new[] { s[0].Id, s[1].Id }));
        }

        [Fact]
        public async Task JobByIdFindsKnown()
        {
            var s = Seed(new Job { Posted = new DateTime(2004, 5, 6) });
            Assert.Equal(s[0].Posted, (await client.GetFromJsonAsync<Job>($"/jobs/{s[0].Id}")).Posted);
        }

        [Fact]
        public async Task SwaggerServesDocumentAndUi()
        {
            // The quoted route template must appear in the generated OpenAPI document.
            Assert.Contains("\"/jobs/{id}\"", await client.GetStringAsync("/swagger/v1/swagger.json"));
            Assert.Contains("swagger-ui", await client.GetStringAsync("/swagger"));
        }
    }
}
