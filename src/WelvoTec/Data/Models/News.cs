/*
 * Pairs an integer Id with the PrintDate time that the news tests vary.
 */
using System;

namespace WelvoTec.Data.Models
{
    public class News
    {
        public int Id { get; set; }
        public DateTime PrintDate { get; set; }
    }
}
