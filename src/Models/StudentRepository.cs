/*
 * Reads and writes the student table through ApplicationDataEntities, passing values as @p0, @p1
 * and so on, and maps each row to a Student by column position. A login checks email and password
 * together, and an id of 0 stands for no match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;

namespace velmeLio.Models
{
    public class StudentRepository : IstudentRepository
    {
        private ApplicationDataEntities entityDb = new ApplicationDataEntities();

        private static Student readStudent(NpgsqlDataReader r)
        {
            // Columns are read by position, so the SELECT lists must keep id, name, email,
            // password in this order; NULL text columns become null.
            return new Student(r.GetInt32(0), r[1] as string, r[2] as string, r[3] as string);
        }

        public bool checkLogin(String email, String password)
        {
            return this.getUserId(email, password) != 0;
        }

        public int getUserId(String email, String password)
        {
            // FirstOrDefault on an empty list gives 0 when no row matches, which checkLogin reads
            // as a failed login.
            return this.entityDb.query("SELECT id FROM student WHERE email = @p0 AND password = @p1", r => r.GetInt32(0), email, password).FirstOrDefault();
        }

        public Student getStudentObj(int id)
        {
            return this.entityDb.query("SELECT id, name, email, password FROM student WHERE id = @p0", readStudent, id).FirstOrDefault();
        }

        public bool addStudent(Student studentObj)
        {
            // True only when the insert touched exactly one row.
            return this.entityDb.execute("INSERT INTO student (name, email, password) VALUES (@p0, @p1, @p2)", studentObj.name, studentObj.email, studentObj.password) == 1;
        }

        public void deleteStudent(int id)
        {
            this.entityDb.execute("DELETE FROM student WHERE id = @p0", id);
        }

        public List<Student> getAllStudentsList()
        {
            return this.entityDb.query("SELECT id, name, email, password FROM student", readStudent);
        }
    }
}
