/*
 * Client proxy for a SOAP web service that lists, reads, saves and deletes students and tests, and
 * fetches a student's test runs. Each operation passes its arguments to the base class's Invoke,
 * which returns the response values as an object array that the method casts. Save and delete
 * operations report a boolean outcome plus a flag saying whether that outcome was present, and
 * Read unpacks both. The plain classes below are the message types that XmlSerializer maps to and
 * from the SOAP body.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Admin.Exam.WebService
{
    [WebServiceBinding(Namespace = "http://tempuri.org/")]
    public class ExamService : SoapHttpClientProtocol
    {
        public ExamService()
        {
            // The endpoint comes from application settings, so every new instance targets whatever
            // URL is configured there.
            Url = Properties.Settings.Default.Admin_Exam_WebService_ExamService;
        }

        [SoapDocumentMethod]
        public Student[] GetAllStudents()
        {
            // The first element of Invoke's result array holds the returned value; a null response
            // element casts to a null array.
            return (Student[])Invoke("GetAllStudents", new object[0])[0];
        }

        [SoapDocumentMethod]
        public Student GetStudent(string id)
        {
            return (Student)Invoke("GetStudent", new object[] { id })[0];
        }

        [SoapDocumentMethod]
        public void SaveStudent(Student student, out bool SaveStudentResult, [XmlIgnore] out bool SaveStudentResultSpecified)
        {
            // The outcome and its specified flag arrive as the first two response values.
            Read(Invoke("SaveStudent", new object[] { student }), out SaveStudentResult, out SaveStudentResultSpecified);
        }

        [SoapDocumentMethod]
        public void DeleteStudent(string id, out bool DeleteStudentResult, [XmlIgnore] out bool DeleteStudentResultSpecified)
        {
            Read(Invoke("DeleteStudent", new object[] { id }), out DeleteStudentResult, out DeleteStudentResultSpecified);
        }

        [SoapDocumentMethod]
        public StudentTestRuns[] GetStudentTestRuns(string id)
        {
            return (StudentTestRuns[])Invoke("GetStudentTestRuns", new object[] { id })[0];
        }

        [SoapDocumentMethod]
        public Test[] GetAllTests()
        {
            return (Test[])Invoke("GetAllTests", new object[0])[0];
        }

        [SoapDocumentMethod]
        public TestData GetTestData(string id)
        {
            return (TestData)Invoke("GetTestData", new object[] { id })[0];
        }

        [SoapDocumentMethod]
        public void SaveTest(Test test, Question[] questions, out bool SaveTestResult, [XmlIgnore] out bool SaveTestResultSpecified)
        {
            // The test and its questions travel as two separate arguments in one request.
            Read(Invoke("SaveTest", new object[] { test, questions }), out SaveTestResult, out SaveTestResultSpecified);
        }

        [SoapDocumentMethod]
        public void DeleteTest(string id, out bool DeleteTestResult, [XmlIgnore] out bool DeleteTestResultSpecified)
        {
            Read(Invoke("DeleteTest", new object[] { id }), out DeleteTestResult, out DeleteTestResultSpecified);
        }

        private static void Read(object[] results, out bool result, out bool specified)
        {
            // Expects at least two boolean elements, result first and flag second; a shorter array
            // or a non-boolean element throws.
            result = (bool)results[0];
            specified = (bool)results[1];
        }
    }

    public class Student
    {
        public string Key { get; set; }
        public string Name { get; set; }
    }

    public class Test
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Passkey { get; set; }
    }

    public enum QuestionType
    {
        SingleChoice,
        MultipleChoice
    }

    public class Question
    {
        public string Key { get; set; }
        public QuestionType QuestionType { get; set; }
        [XmlIgnore]
        public bool QuestionTypeSpecified { get; set; }
        public string Text { get; set; }
        public Option[] Options { get; set; }
    }

    public class Option
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public bool Correct { get; set; }
        [XmlIgnore]
        public bool CorrectSpecified { get; set; }
    }

    public class TestData
    {
        public Test Test { get; set; }
        public Question[] Questions { get; set; }
    }

    public class StudentTestRuns
    {
        public string TestName { get; set; }
        public double Mark { get; set; }
    }
}
