/*
 * Lets an administrator list, create, edit and delete students and view a student's test runs by
 * passing each request to an ExamService instance that the controller creates for itself. Reads
 * pass service data straight to views. Writes call SaveStudent or DeleteStudent, which report back
 * through two out flags, and then render the shared Result view with a ResultModel whose Success
 * is true only when both flags are true.
 */
using System.Web.Mvc;
using Admin.Exam.WebService;
using Admin.Models;
using System.Linq;
using System;
using Admin.Models.Students;

namespace Admin.Controllers
{
    public class StudentsController : Controller
    {
        private readonly ExamService _service;
        public StudentsController()
        {
            _service = new ExamService();
        }
        public ActionResult Index()
        {
            var model = _service.GetAllStudents().ToList();
            return View(model);
        }

        public ActionResult Create()
        {
            return View();
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Create(Student student)
        {
            // A new GUID key is set on every posted student before saving, so any key sent with
            // the form is replaced.
            student.Key = Guid.NewGuid().ToString();
            bool success, updated;
            _service.SaveStudent(student, out success, out updated);
            var result = new ResultModel
            {
                Success = success && updated
            };
            result.Message = result.Success ? "Успешно въведен студент" : "Възникна грешка";
            return View("Result", result);
        }

        public ActionResult Edit(string id)
        {
            var model = _service.GetStudent(id);
            return View(model);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(Student student)
        {
            // When validation fails, the posted student goes back to the edit form and the service
            // is not called.
            if (ModelState.IsValid)
            {
                bool success, updated;
                _service.SaveStudent(student, out success, out updated);

                var result = new ResultModel
                {
                    Success = success && updated
                };
                result.Message = result.Success ? "Успешно редактиран студент" : "Възникна грешка";
                return View("Result", result);
            }

            return View(student);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(string id)
        {
            bool success, updated;
            _service.DeleteStudent(id, out success, out updated);
            var result = new ResultModel
            {
                Success = success && updated
            };
            result.Message = result.Success ? "Успешно изтрит студент" : "Възникна грешка";
            return View("Result", result);
        }

        public ActionResult Marks(string id)
        {
            // The student and its test runs are fetched with the same id in two separate service
            // calls.
            var model = new StudentMarksModel
            {
                Student = _service.GetStudent(id),
                Marks = _service.GetStudentTestRuns(id)
            };
            return View(model);
        }
    }
}
