<%@ Page Language="C#" %>
<%@ Register TagPrefix="gt" Namespace="GarriTec" Assembly="ImageRotator" %>
<html><body><form runat="server">
<gt:ImageRotator runat="server" imageFolder="empty" startImage="start.png" />
<gt:ImageRotator runat="server" startImage="start.png" />
</form></body></html>
