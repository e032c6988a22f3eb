/*
 * Carries one student row; the four-value constructor takes id, name, email and password in the
 * order the repository reads the columns.
 */
namespace velmeLio.Models
{
    public class Student
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }

        public Student()
        {
        }

        public Student(int id, string name, string email, string password)
        {
            this.Id = id;
            this.name = name;
            this.email = email;
            this.password = password;
        }
    }
}
