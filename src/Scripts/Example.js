// Lists the Compile items of Scripts/Example.xml and adds Added.cs once.
xdocument.Load("Scripts/Example.xml");
forEachNode(xdocument.Select("/Project/ItemGroup/Compile"), function (node) {
    Console.WriteLine("Compile: " + xdocument.FindAttribute(node.Attributes, "Include").Value);
});
var itemGroup = xdocument.Select("/Project/ItemGroup")[0];
var compile = xdocument.CreateElement("Compile");
var include = xdocument.CreateXmlAttribute("Include");
include.Value = "Added.cs";
compile.Attributes.Append(include);
if (xdocument.CheckDuplicate(itemGroup, compile)) {
    itemGroup.AppendChild(compile);
    Console.WriteLine("Added: Added.cs");
}
xdocument.Save();
