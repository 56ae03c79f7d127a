using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Hyperion.Web.Artifact {

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class markupDisplayOption {
        private bool allowDeleteField;
        private bool allowExportField;
        private bool allowImportField;
        private bool allowModifyLayersField;
        private bool allowNewField;
        private bool allowNewLayersField;
        private bool showPreviousVersionsField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public bool allowDelete {
            get {
                return allowDeleteField;
            }
            set {
                allowDeleteField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public bool allowExport {
            get {
                return allowExportField;
            }
            set {
                allowExportField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 2)]
        public bool allowImport {
            get {
                return allowImportField;
            }
            set {
                allowImportField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 3)]
        public bool allowModifyLayers {
            get {
                return allowModifyLayersField;
            }
            set {
                allowModifyLayersField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 4)]
        public bool allowNew {
            get {
                return allowNewField;
            }
            set {
                allowNewField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 5)]
        public bool allowNewLayers {
            get {
                return allowNewLayersField;
            }
            set {
                allowNewLayersField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 6)]
        public bool showPreviousVersions {
            get {
                return showPreviousVersionsField;
            }
            set {
                showPreviousVersionsField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class markupGui {
        private @field[] displayLabelField;
        private markupDisplayOption displayOptionField;
        private attribute[] editAttributeField;

        [XmlElement("displayLabel", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 0)]
        public @field[] displayLabel {
            get {
                return displayLabelField;
            }
            set {
                displayLabelField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public markupDisplayOption displayOption {
            get {
                return displayOptionField;
            }
            set {
                displayOptionField = value;
            }
        }

        [XmlElement("editAttribute", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 2)]
        public attribute[] editAttribute {
            get {
                return editAttributeField;
            }
            set {
                editAttributeField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class attribute {
        private bool multiValuesField;
        private string nameField;
        private optionList optionListField;
        private string[] valuesField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public bool multiValues {
            get {
                return multiValuesField;
            }
            set {
                multiValuesField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public string name {
            get {
                return nameField;
            }
            set {
                nameField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 2)]
        public optionList optionList {
            get {
                return optionListField;
            }
            set {
                optionListField = value;
            }
        }

        [XmlElement("values", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 3)]
        public string[] values {
            get {
                return valuesField;
            }
            set {
                valuesField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class optionList {
        private bool fixedField;
        private string[] optionsField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public bool @fixed {
            get {
                return fixedField;
            }
            set {
                fixedField = value;
            }
        }

        [XmlElement("options", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 1)]
        public string[] options {
            get {
                return optionsField;
            }
            set {
                optionsField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class rtcSession {
        private bool clbSaveChatField;
        private string clbSessionIdField;
        private bool clbSessionTypeIsPublicField;
        private @field[] labelField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public bool clbSaveChat {
            get {
                return clbSaveChatField;
            }
            set {
                clbSaveChatField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public string clbSessionId {
            get {
                return clbSessionIdField;
            }
            set {
                clbSessionIdField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 2)]
        public bool clbSessionTypeIsPublic {
            get {
                return clbSessionTypeIsPublicField;
            }
            set {
                clbSessionTypeIsPublicField = value;
            }
        }

        [XmlElement("label", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 3)]
        public @field[] label {
            get {
                return labelField;
            }
            set {
                labelField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class rtcCollaboration {
        private rtcSession[] rtcSessionField;
        private string[] userInvitedField;
        private string[] userToBeInvitedField;

        [XmlElement("rtcSession", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 0)]
        public rtcSession[] rtcSession {
            get {
                return rtcSessionField;
            }
            set {
                rtcSessionField = value;
            }
        }

        [XmlElement("userInvited", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 1)]
        public string[] userInvited {
            get {
                return userInvitedField;
            }
            set {
                userInvitedField = value;
            }
        }

        [XmlElement("userToBeInvited", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 2)]
        public string[] userToBeInvited {
            get {
                return userToBeInvitedField;
            }
            set {
                userToBeInvitedField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class rtcDisplayOption {
        private bool allowAddField;
        private bool allowAddNewField;
        private bool allowLayerColorField;
        private bool allowRemoveField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public bool allowAdd {
            get {
                return allowAddField;
            }
            set {
                allowAddField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public bool allowAddNew {
            get {
                return allowAddNewField;
            }
            set {
                allowAddNewField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 2)]
        public bool allowLayerColor {
            get {
                return allowLayerColorField;
            }
            set {
                allowLayerColorField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 3)]
        public bool allowRemove {
            get {
                return allowRemoveField;
            }
            set {
                allowRemoveField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class rtcGui {
        private @field[] displayLabelField;
        private rtcDisplayOption displayOptionField;

        [XmlElement("displayLabel", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 0)]
        public @field[] displayLabel {
            get {
                return displayLabelField;
            }
            set {
                displayLabelField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public rtcDisplayOption displayOption {
            get {
                return displayOptionField;
            }
            set {
                displayOptionField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class intellistamp {
        private string definitionField;
        private relatedDocument[] imageField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public string definition {
            get {
                return definitionField;
            }
            set {
                definitionField = value;
            }
        }

        [XmlElement("image", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 1)]
        public relatedDocument[] image {
            get {
                return imageField;
            }
            set {
                imageField = value;
            }
        }
    }

    [Serializable]
    [XmlInclude(typeof(markupList))]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class docList {
        private wsDocID docIDField;
        private string nameField;
        private @field[] optionFieldField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public wsDocID docID {
            get {
                return docIDField;
            }
            set {
                docIDField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public string name {
            get {
                return nameField;
            }
            set {
                nameField = value;
            }
        }

        [XmlElement("optionField", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 2)]
        public @field[] optionField {
            get {
                return optionFieldField;
            }
            set {
                optionFieldField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class rendition {
        private Nullable<rendType>[] supportedRenditionsField;
        private wsDocID wsDocIDField;

        [XmlElement("supportedRenditions", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 0)]
        public Nullable<rendType>[] supportedRenditions {
            get {
                return supportedRenditionsField;
            }
            set {
                supportedRenditionsField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public wsDocID wsDocID {
            get {
                return wsDocIDField;
            }
            set {
                wsDocIDField = value;
            }
        }
    }

    [Serializable]
    [XmlInclude(typeof(docAttribute))]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class basicAttribute {
        private wsDocID docIDField;
        private string folderField;
        private string lastModifiedDateField;
        private string multiContentField;
        private string nameField;
        private string sizeField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public wsDocID docID {
            get {
                return docIDField;
            }
            set {
                docIDField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public string folder {
            get {
                return folderField;
            }
            set {
                folderField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 2)]
        public string lastModifiedDate {
            get {
                return lastModifiedDateField;
            }
            set {
                lastModifiedDateField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 3)]
        public string multiContent {
            get {
                return multiContentField;
            }
            set {
                multiContentField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 4)]
        public string name {
            get {
                return nameField;
            }
            set {
                nameField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 5)]
        public string size {
            get {
                return sizeField;
            }
            set {
                sizeField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class docAttribute : basicAttribute {
        private attribute[] optionalFieldsField;

        [XmlElement("optionalFields", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 0)]
        public attribute[] optionalFields {
            get {
                return optionalFieldsField;
            }
            set {
                optionalFieldsField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("svcutil", "3.0.4506.2152")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "artifact.wsclient.vuelink.cimmetry.com")]
    public class sessionData {
        private @field[] dataField;
        private bool expiredField;

        [XmlElement("data", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 0)]
        public @field[] data {
            get {
                return dataField;
            }
            set {
                dataField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public bool expired {
            get {
                return expiredField;
            }
            set {
                expiredField = value;
            }
        }
    }
}
