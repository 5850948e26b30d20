<%@ Application Inherits="KMobile.Global" Language="C#" %>
