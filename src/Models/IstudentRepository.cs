/*
 * Declares the contract for student data access: checking credentials, getting an id from the same
 * credentials, and fetching, adding, deleting and listing students.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace velmeLio.Models
{
    public interface IstudentRepository
    {
        bool checkLogin(String email, String password);
        int getUserId(String email, String password);
        Student getStudentObj(int id);
        bool addStudent(Student studentObj);
        void deleteStudent(int id);
        List<Student> getAllStudentsList();
    }
}
