using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Allgemeine Informationen über eine Assembly werden über die folgenden 
// Attribute gesteuert. Ändern Sie diese Attributwerte, um die Informationen zu ändern,
// die einer Assembly zugeordnet sind.

// Die für COM sichtbaren Typen in dieser Assembly auf FALSE setzen.
// Ein einzelner Typ kann für COM sichtbar gemacht werden, indem das
// ComVisible-Attribut für diesen Typ auf TRUE gesetzt wird.

// Die folgende GUID dient als ID der Typbibliothek "ECM.AMLink", falls dieses
// Projekt von COM sichtbar gemacht wird.
[assembly: Guid("98475934-ade4-4540-a599-98b490b585a9")]

// Versionsinformationen für eine Assembly bestehen aus folgenden vier Werten:
//
//      Haupt- und Nebenversion
//      Erstellungsnummer
//      Bereich
//
// Alle Werte angeben oder, wie unten dargestellt, indem Sie die Erstellungs- und
// Überarbeitungsnummer mithilfe des '*' als übereinstimmend vorgeben:
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("021.2.13.1")]
