/*
 * Manages tests for an administrator: it lists them, builds a new-test form, loads one for
 * editing, saves posted tests with their questions and options, and deletes them through an
 * ExamService that the controller creates. The Create and Edit posts share SaveTest, which sets
 * the Specified flags on the posted questions and options before sending the test and its
 * questions to the service. The create and edit forms read ViewBag.QuestionTypes, which is filled
 * from GetQuestionTypesSelection, and every write ends in the shared Result view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Admin.Exam.WebService;
using Admin.Models;
using WebGrease.Css.Extensions;
using System;

namespace Admin.Controllers
{
    public class TestsController : Controller
    {
        private readonly ExamService _service;
        public TestsController()
        {
            _service = new ExamService();
        }

        public ActionResult Index()
        {
            var model = _service.GetAllTests();
            return View(model);
        }

        public ActionResult Create()
        {
            var model = BuildInitialModel();

            ViewBag.QuestionTypes = GetQuestionTypesSelection();

            return View(model);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Create(TestData testData)
        {
            var success = SaveTest(testData);

            var result = new ResultModel
            {
                Success = success,
                Message = success ? "Успешно въведен тест" : "Възникна грешка"
            };
            return View("Result", result);
        }

        public ActionResult Edit(string id)
        {
            ViewBag.QuestionTypes = GetQuestionTypesSelection();
            var model = _service.GetTestData(id);
            return View(model);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Edit(TestData testData)
        {
            var success = SaveTest(testData);

            var result = new ResultModel
            {
                Success = success,
                Message = success ? "Успешно западен тест" : "Възникна грешка"
            };
            return View("Result", result);
        }

        /// <summary>
        /// Returns true only when the service reports both success and updated; when success is
        /// false, the updated flag is ignored.
        /// </summary>
        private bool SaveTest(TestData testData)
        {

            // A post with no questions skips the flag setup and still passes a null question set
            // to the service; questions without options are skipped by the inner loop.
            if (testData.Questions != null)
            {
                // ForEach here is the WebGrease extension applied to the posted array; it marks
                // every question's type, and below every option's Correct value, as specified,
                // whatever the form sent.
                testData.Questions.ForEach(q => q.QuestionTypeSpecified = true);
                foreach (var question in testData.Questions.Where(question => question.Options != null))
                {
                    question.Options.ForEach(o => o.CorrectSpecified = true);
                }
            }

            bool success, updated;
            _service.SaveTest(testData.Test, testData.Questions, out success, out updated);

            if (success)
            {
                return updated;
            }

            return false;
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(string id)
        {
            bool success, updated;
            _service.DeleteTest(id, out success, out updated);
            var result = new ResultModel
            {
                Success = success && updated
            };
            result.Message = result.Success ? "Успешно изтрит тест" : "Възникна грешка";
            return View("Result", result);
        }

        /// <summary>
        /// Builds the two question-type choices for the form. Each Value is the enum member name,
        /// such as "SingleChoice", which MVC model binding can turn back into a QuestionType when
        /// the form is posted.
        /// </summary>
        private List<SelectListItem> GetQuestionTypesSelection()
        {
            var items = new List<SelectListItem>
                {
                    new SelectListItem
                    {
                       Text = "Единт Отговор",
                       Value = QuestionType.SingleChoice.ToString()
                    },
                    new SelectListItem
                    {
                       Text = "Много Отговори",
                       Value = QuestionType.MultipleChoice.ToString()
                    }
                };

            return items;
        }

        /// <summary>
        /// Builds the starting model for a new test: one single-choice question with two options,
        /// the first marked correct. Every key is set to the Guid.Empty string, and the lists are
        /// turned into arrays to match the model's properties.
        /// </summary>
        private static TestData BuildInitialModel()
        {
            var model = new TestData
            {
                Test = new Test
                {
                    Key = Guid.Empty.ToString(),
                    Name = "Нов Тест",
                    Passkey = "123"
                },
                Questions = new List<Question>
				{
					new Question
					{
                        Key = Guid.Empty.ToString(),
						QuestionType = QuestionType.SingleChoice,
						QuestionTypeSpecified = true,
						Text = "Първи Въпрос",
						Options = new List<Option>
						{
							new Option
							{
                                Key = Guid.Empty.ToString(),
								Text = "Първа Опция",
								Correct = true,
                                CorrectSpecified = true
							},
                            new Option
							{
                                  Key = Guid.Empty.ToString(),
								Text = "Втора Опция",
								Correct = false,
                                CorrectSpecified = true
							}
						}.ToArray()
					}
				}.ToArray()
            };


            return model;
        }
    }
}
