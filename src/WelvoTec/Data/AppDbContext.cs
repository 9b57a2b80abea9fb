/*
 * Entity Framework Core context for the news, job and document tables plus the Identity tables,
 * stored in MySQL.
 */
using System;
using WelvoTec.Data.Models;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace WelvoTec.Data
{
    public class AppDbContext : IdentityDbContext
    {
        public DbSet<News> News { get; set; }
        public DbSet<Job> Job { get; set; }
        public DbSet<Document> Document { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            string connectionString = "server=localhost;user=newsdbadmin;password=<password>;database=sytelixnews";
            // Giving the server version lets the provider skip detecting it over a live
            // connection.
            var options = new MySqlServerVersion(new Version(8, 4, 0));
            optionsBuilder.UseMySql(connectionString, options);

            base.OnConfiguring(optionsBuilder);
        }
    }
}
