<%-- Stand-in for the configuration web service: the page ASP.NET serves at /isaconfig (see web.config). --%>
<%@ WebService Language="C#" Class="ConfigService.IsaConfigService, ConfigService" %>
