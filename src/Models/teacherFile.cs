namespace velmeLio.Models
{
    public class teacherFile
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string contentType { get; set; }
        public int folderId { get; set; }
        public int teacherId { get; set; }
    }
}
