/*
 * Pairs one student with that student's test runs for the Marks view.
 */
using Admin.Exam.WebService;
using System.Collections.Generic;

namespace Admin.Models.Students
{
    public class StudentMarksModel
    {
        public Student Student { get; set; }
        public IEnumerable<StudentTestRuns> Marks { get; set; }
    }
}
