/*
 * Holds one folder row: its id, its name and its owner teacher's id.
 */
namespace velmeLio.Models
{
    public class Folder
    {
        public int Id { get; set; }
        public string name { get; set; }
        public int teacherId { get; set; }
    }
}
