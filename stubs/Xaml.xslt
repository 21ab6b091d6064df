<!-- Stand-in for the XAML compiler: a page's other half. $f: file name -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
<xsl:output method="text"/>
<xsl:param name="f"/>
<xsl:template match="/*">
<xsl:value-of select="concat('namespace ',substring(@x:Class,1,string-length(@x:Class)-string-length($f)-1),' { using Windows.UI.Xaml.Controls; ')"/>
<xsl:for-each select="namespace::*[starts-with(.,'using:')]"><xsl:value-of select="concat('using ',substring(.,7),'; ')"/></xsl:for-each>
<xsl:value-of select="concat('partial class ',$f,' { ')"/>
<xsl:for-each select="//*[@x:Name]"><xsl:value-of select="concat('internal ',local-name(),' ',@x:Name,'; ')"/></xsl:for-each>
<xsl:if test="local-name()='Application'"><xsl:value-of select="concat('static void Main() =&gt; Windows.UI.Xaml.Application.Start(p =&gt; new ',$f,'()); ')"/></xsl:if>
<xsl:text>void InitializeComponent() { </xsl:text>
<xsl:for-each select="//*[@x:Name]"><xsl:value-of select="concat(@x:Name,' = new(); ')"/>
<xsl:for-each select="@Click|@SelectionChanged"><xsl:value-of select="concat(../@x:Name,'.',local-name(),' += ',.,'; ')"/></xsl:for-each>
<xsl:for-each select="@*[starts-with(.,'{Binding ')]"><xsl:value-of select="concat('Bind(',../@x:Name,', &quot;',local-name(),'&quot;, &quot;',substring-before(substring(.,10),'}'),'&quot;); ')"/></xsl:for-each>
</xsl:for-each>
<xsl:text>} } }</xsl:text>
</xsl:template>
</xsl:stylesheet>
