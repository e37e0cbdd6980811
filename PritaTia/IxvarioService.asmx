<%@ WebService Language="C#" Class="PritaTia.IxvarioService" %>
