<%@ WebService Language="C#" Class="PritaTia.JsonService" %>
