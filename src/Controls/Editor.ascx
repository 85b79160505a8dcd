<%@ Control Language="C#" AutoEventWireup="true" Inherits="FlashV1.Controls.Editor" %>
<script type="text/javascript">
function k(id) { return document.getElementById(id); }
</script>
<textarea id="editor_textarea" runat="server" rows="12" cols="80"></textarea>
