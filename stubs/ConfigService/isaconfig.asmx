<%@ WebService Language="C#" Class="ConfigService.IsaConfigService, ConfigService" %>
