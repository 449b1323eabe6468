<%@ Application Inherits="brivivan.MvcApplication" Language="C#" %>
