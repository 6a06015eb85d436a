<%@ Page Language="C#" %>
<%@ Register TagPrefix="gt" Namespace="GarriTec" Assembly="ImageRotator" %>
<html><body><form runat="server">
<gt:ImageRotator runat="server" imageFolder="images" />
<gt:ImageRotator runat="server" imageFolder="empty" startImage="start.png" timerinterval="400" />
<gt:ImageRotator runat="server" startImage="start.png" timerinterval="400" />
</form></body></html>
