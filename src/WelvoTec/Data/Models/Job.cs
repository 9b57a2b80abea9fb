/*
 * Pairs an integer Id with the Posted time that the jobs tests vary.
 */
using System;

namespace WelvoTec.Data.Models
{
    public class Job
    {
        public int Id { get; set; }
        public DateTime Posted { get; set; }
    }
}
