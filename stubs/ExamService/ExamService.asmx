<%@ WebService Language="C#" Class="ExamService" %>
// Stand-in for the exam web service, which can't be had here: keeps students, tests and runs in App_Data/exam.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services;
using System.Xml.Serialization;

public class Student { public string Key, Name; }
public class Test { public string Key, Name, Passkey; }
public class Option { public string Key, Text; public bool Correct; }
public class Question { public string Key, QuestionType, Text; public List<Option> Options = new List<Option>(); }
public class TestData { public Test Test; public List<Question> Questions = new List<Question>(); }
public class StudentTestRuns { public string TestName; public double Mark; }
public class Run { public string Student, TestName; public double Mark; }
public class Db { public List<Student> Students = new List<Student>(); public List<TestData> Tests = new List<TestData>(); public List<Run> Runs = new List<Run>(); }

public class ExamService : WebService
{
    static readonly XmlSerializer Xml = new XmlSerializer(typeof(Db));

    T Use<T>(Func<Db, T> job, bool save = false)
    {
        lock (Xml)
        {
            var path = Server.MapPath("~/App_Data/exam.xml");
            var db = File.Exists(path) ? (Db)Xml.Deserialize(new StringReader(File.ReadAllText(path))) : new Db();
            var result = job(db);
            if (save)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var file = File.Create(path)) Xml.Serialize(file, db);
            }
            return result;
        }
    }

    static void Put<T>(List<T> list, T item, Func<T, string> key)
    {
        var i = list.FindIndex(x => key(x) == key(item));
        if (i < 0) list.Add(item); else list[i] = item;
    }

    static string New(string key)
    {
        return (key ?? "").Trim('0', '-') == "" ? Guid.NewGuid().ToString() : key;
    }

    [WebMethod] public Student[] GetAllStudents() { return Use(db => db.Students.ToArray()); }
    [WebMethod] public Student GetStudent(string id) { return Use(db => db.Students.Find(s => s.Key == id)); }
    [WebMethod] public bool SaveStudent(Student student) { return Use(db => { Put(db.Students, student, s => s.Key); return true; }, true); }
    [WebMethod] public bool DeleteStudent(string id) { return Use(db => db.Students.RemoveAll(s => s.Key == id) > 0, true); }
    [WebMethod] public Test[] GetAllTests() { return Use(db => db.Tests.Select(t => t.Test).ToArray()); }
    [WebMethod] public TestData GetTestData(string id) { return Use(db => db.Tests.Find(t => t.Test.Key == id)); }
    [WebMethod] public bool DeleteTest(string id) { return Use(db => db.Tests.RemoveAll(t => t.Test.Key == id) > 0, true); }

    [WebMethod]
    public StudentTestRuns[] GetStudentTestRuns(string id)
    {
        return Use(db => db.Runs.Where(r => r.Student == id).Select(r => new StudentTestRuns { TestName = r.TestName, Mark = r.Mark }).ToArray());
    }

    [WebMethod]
    public bool SaveTest(Test test, List<Question> questions)
    {
        test.Key = New(test.Key);
        foreach (var question in questions)
        {
            question.Key = New(question.Key);
            question.Options.ForEach(o => o.Key = New(o.Key));
        }
        return Use(db => { Put(db.Tests, new TestData { Test = test, Questions = questions }, t => t.Test.Key); return true; }, true);
    }
}
