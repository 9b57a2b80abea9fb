/*
 * Holds only an integer Id and no other data.
 */
namespace WelvoTec.Data.Models
{
    public class Document
    {
        public int Id { get; set; }
    }
}
