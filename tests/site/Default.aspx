<%@ Page Language="C#" %>
<%@ Register TagPrefix="gt" Namespace="GarriTec" Assembly="ImageRotator" %>
<html><body><form runat="server">
<gt:ImageRotator runat="server" imageFolder="images" timerinterval="400" imageWidth="50"
  buttonStyle="color:red" toggleStartText="Go" toggleStopText="Halt" nextText="Fwd" previousText="Back" />
</form></body></html>
