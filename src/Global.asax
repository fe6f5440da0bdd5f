<%@ Application Codebehind="Global.asax.cs" Inherits="RegistrationSystem.Global" Language="C#" %>
