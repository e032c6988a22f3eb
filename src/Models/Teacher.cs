/*
 * Carries one teacher row; the five-value constructor takes id, name, email, password and gender
 * in the order TeacherRepository reads the columns.
 */
namespace velmeLio.Models
{
    public class Teacher
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        public string gender { get; set; }

        public Teacher()
        {
        }

        public Teacher(int id, string name, string email, string password, string gender)
        {
            this.Id = id;
            this.name = name;
            this.email = email;
            this.password = password;
            this.gender = gender;
        }
    }
}
