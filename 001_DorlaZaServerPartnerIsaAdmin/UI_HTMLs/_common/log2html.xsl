<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a service log (<ds><log>entry...</log></ds>) into an HTML page: one table row per
     entry, one cell per attribute or child element of the entry, headed by the first entry's names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/">
    <html>
      <head><title>Log</title></head>
      <body>
        <table border="1" cellspacing="0" cellpadding="2">
          <xsl:for-each select="//log/*[1]">
            <tr><xsl:for-each select="@*|*"><th><xsl:value-of select="name()"/></th></xsl:for-each></tr>
          </xsl:for-each>
          <xsl:for-each select="//log/*">
            <tr>
              <xsl:for-each select="@*|*"><td><xsl:value-of select="."/></td></xsl:for-each>
              <xsl:if test="not(@*|*)"><td><xsl:value-of select="."/></td></xsl:if>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
