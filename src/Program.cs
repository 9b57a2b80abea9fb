/*
 * Serves a read-only JSON API over news items and job postings. Each handler opens its own
 * AppDbContext and disposes it when it returns. The list routes sort newest first, and the detail
 * routes look a row up by primary key.
 */
using System;
using System.Linq;
using WelvoTec.Data;
using WelvoTec.Data.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

var builder = WebApplication.CreateBuilder(args);
string MyAllowSpecificOrigins = "_myAllowSpecificOrigins";

builder.Services.AddEndpointsApiExplorer();
builder.Services.AddSwaggerGen();
builder.Services.AddCors();

var app = builder.Build();
// Creates the database and tables from the model if they are absent, before any request is served.
new AppDbContext().Database.EnsureCreated();

if (app.Environment.IsDevelopment())
{
    app.UseSwagger();
    app.UseSwaggerUI();
}

app.MapGet("/news", () =>
{
    using AppDbContext db = new AppDbContext();
    var news = db.News.OrderByDescending(x => x.PrintDate).ToList<News>();
    return news.ToArray();
}).WithOpenApi();

app.MapGet("/news/{id:int}", (HttpRequest request) =>
{
    // The int route constraint lets only integer ids reach this handler, so the conversion cannot
    // fail on text.
    var id = Convert.ToInt32(request.RouteValues["id"].ToString());
    using AppDbContext db = new AppDbContext();
    var news = db.News.Find(id);
    // Find returns null for an unknown key, which becomes a 404.
    return news is null ? Results.NotFound() : Results.Ok(news);
});

app.MapGet("/jobs", () =>
{
    using AppDbContext db = new();
    var jobList = db.Job.OrderByDescending(x => x.Posted).ToList();
    return jobList.ToArray();
}).WithOpenApi();

app.MapGet("/jobs/{id:int}", (HttpRequest request) =>
{
    var id = Convert.ToInt32(request.RouteValues["id"].ToString());
    using AppDbContext db = new AppDbContext();
    var job = db.Job.Find(id);
    return job is null ? Results.NotFound() : Results.Ok(job);
});


app.UseCors(x => 
x.AllowAnyMethod()
.AllowAnyHeader().AllowAnyOrigin()
);

app.Run();
