/*
 * Carries the outcome of a save or delete, with its message, to the Result view.
 */
namespace Admin.Models
{
    public class ResultModel
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
