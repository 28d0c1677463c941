<%@ Application Inherits="Admin.MvcApplication" %>
