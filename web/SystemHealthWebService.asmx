<%@ WebService Language="C#" Class="TrackIt.Core.SystemHealth.SystemHealthWebService, TrackIt.Core.SystemHealth" %>
