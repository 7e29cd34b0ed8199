<%@ Application Inherits="norvalor.Global" %>
