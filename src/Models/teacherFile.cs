/*
 * Holds one stored file's id, name and folder id, without its content.
 */
namespace velmeLio.Models
{
    public class teacherFile
    {
        public int Id { get; set; }
        public string name { get; set; }
        public int folderId { get; set; }
    }
}
