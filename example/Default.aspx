<%@ Page Language="C#" %>
<%@ Register TagPrefix="gt" Namespace="GarriTec" Assembly="ImageRotator" %>
<!DOCTYPE html>
<html>
<head><title>ImageRotator example</title></head>
<body>
<form runat="server">
<gt:ImageRotator runat="server" imageFolder="images" startImage="start.png" timerinterval="1500"
  imageWidth="160" imageHeight="120" buttonStyle="width:90px;font-weight:bold"
  toggleStartText="Play" toggleStopText="Pause" nextText="Forward" previousText="Back" />
</form>
</body>
</html>
