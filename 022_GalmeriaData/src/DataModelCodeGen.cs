/*
 * Turns each DataAssembly of a DataModel into C# source and compiles it into a DLL. GenerateAss
 * handles one assembly: it clears a folder named after the assembly beside the running DLL, writes
 * one source file per DataType via GenerateType, then writes Enums.cs and AssemblyInfo.cs, and
 * passes all the paths to CompileCode. GenerateType builds a class whose fields become properties
 * through GenPropSnipet. GenItemAttrDecl tags each property with an attribute carrying the item's
 * Text, Category and Description, and all compiler messages appear in one message box.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

using GalvaRio;

using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    class DataModelCodeGen
    {
        public static void GenerateCode(DataModel model)
        {
	        foreach (DataAssembly ass in model.DataAssemblies)
	        {
		        GenerateAss(ass);
	        }
        }

        static void GenerateAss(DataAssembly ass)
        {
	        CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
	
	        int index = 0;
	
	        
            // The output folder sits next to this DLL, so an assembly named Shop is built in
            // bin/Shop and compiled to bin/Shop/Shop.dll.
            string dir = Path.GetDirectoryName(typeof(DataModelCodeGen).Assembly.Location);
	        dir = Path.Combine(dir, ass.Name);
	        if (Directory.Exists(dir))
	        {
		        // If the delete fails, the error is ignored and CreateDirectory leaves the
		        // existing folder in place, so each source file is simply overwritten.
		        try{Directory.Delete(dir, true);}catch(Exception){}
	        }
	        Directory.CreateDirectory(dir);
	        // Type files fill the front of the array, and Enums.cs and AssemblyInfo.cs take the
	        // two slots after the last type, at index and index+1.
	        string[] files = new string[ass.Children.Count+2];
	        string path;
	        foreach (DataType type in ass.DataTypes)
	        {
		        CodeCompileUnit unit = GenerateType(type);
		        path = Path.Combine(dir, type.Name+".cs");
		        MakeSourceFile(provider, unit, path);
		        files[index++] = path;
	        }
	        path = Path.Combine(dir, "Enums.cs");
            {
                CodeCompileUnit unit = GenEnums(ass);
                MakeSourceFile(provider, unit, path);
                files[index] = path;
            }

            path = Path.Combine(dir, "AssemblyInfo.cs");
            {
                CodeCompileUnit unit = GenAssInfo(ass);
                MakeSourceFile(provider, unit, path);
                files[index + 1] = path;
            }

	        CompilerResults res = CompileCode(provider, files, Path.Combine(dir, ass.Name));

	        // The collection holds warnings as well as errors, so an entry of either kind opens
	        // the box; the texts are joined one per line.
	        if (res.Errors.Count > 0)
	        {
		        string s = "";
		        foreach (CompilerError err in res.Errors)
		        {
			        s = s + err.ErrorText + "\n";
		        }

		        GalvaRio.Utils.MessageBox.Show(s);
	        }
        }

        /// <summary>
        /// Writes every enum of the assembly into one namespace named after it. Members are
        /// numbered 0, 1, 2 in listed order, the count restarts for each enum, and spaces become
        /// underscores, so "Order State" with "New" and "In Work" gives Order_State { New = 0,
        /// In_Work = 1 }.
        /// </summary>
        private static CodeCompileUnit GenEnums(DataAssembly ass)
        {
            CodeCompileUnit unit = new CodeCompileUnit();

            CodeNamespace ns = new CodeNamespace(ass.Name);
            ns.Imports.Add(new CodeNamespaceImport("System"));

            unit.Namespaces.Add(ns);

            foreach (EnumItem enu in ass.Enums.Children)
            {
                CodeTypeDeclaration enumType;
                enumType = new CodeTypeDeclaration(enu.Name.Replace(' ', '_'));
                enumType.IsEnum = true;
                ns.Types.Add(enumType);

                int index = 0;
                foreach (EnumValueItem val in enu.Children)
                {
                    CodeMemberField f = new CodeMemberField();
                    f.Name = val.Name.Replace(' ', '_');
                    f.InitExpression = new CodePrimitiveExpression(index);
                    enumType.Members.Add(f);
                    index++;
                }
            }
            return unit;
        }

        static void MakeSourceFile(CodeDomProvider code, CodeCompileUnit unit, string sourceFile)
        {
            // The StreamWriter is opened with append set to false, so an earlier file of the same
            // name is replaced.
            using (IndentedTextWriter wri = new IndentedTextWriter(new StreamWriter(sourceFile, false), "    "))
            {
                CodeGeneratorOptions opts = new CodeGeneratorOptions();
                opts.BlankLinesBetweenMembers = true;
                // VerbatimOrder keeps members in the order they were added, so each backing field
                // stays just before its property and the field groups keep the order set in
                // GenerateType.
                opts.VerbatimOrder = true;
                opts.BracingStyle = "C";
                code.GenerateCodeFromCompileUnit(unit, wri, opts);
                wri.Close();
            }
        }

        /// <summary>
        /// DbEmptyObjectManager.LoadTypes checks for this assembly-level DataAssemblyAttribute to
        /// pick the generated assemblies out of those loaded.
        /// </summary>
        private static CodeCompileUnit GenAssInfo(DataAssembly ass)
        {
            CodeCompileUnit codeUnit = new CodeCompileUnit();
            CodeAttributeDeclaration dec = GenItemAttrDecl(ass, "Galmeria.Data.DataAssemblyAttribute");
            
            
            codeUnit.AssemblyCustomAttributes.Add(dec);

            return codeUnit;
        }

        public static CompilerResults CompileCode(CodeDomProvider provider, string[] sources, string dllFile)
        {
            // Both references start as bare file names; if an assembly with that file name is
            // loaded in this domain, its full Location replaces the name.
            string assy = "Galmeria.Studio.Model.dll";
            string dbmodel = "Galmeria.Studio.DataBase.Model.dll";
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Assemblies built in memory have no file location, so they are skipped, and any
                // other failure reading Location also moves on.
                if (a is AssemblyBuilder) continue;
                string tmp = null;
                try{tmp = Path.GetFileName(a.Location);}catch(Exception){continue;}
                if (assy == tmp) assy = a.Location;
                else if (dbmodel == tmp) dbmodel = a.Location;
            }
            string[] refs = { "System.dll", assy, dbmodel};
            // The third argument turns off debug information, and ".dll" is appended to dllFile to
            // form the output path.
            CompilerParameters options = new CompilerParameters(refs, dllFile + ".dll", false);
            options.GenerateExecutable = false;
            CompilerResults results = provider.CompileAssemblyFromFile(options, sources);
            return results;
        }
	
        static CodeCompileUnit GenerateType(DataType type)
        {
	        CodeCompileUnit codeUnit = new CodeCompileUnit();

	        CodeNamespace ns = new CodeNamespace(type.Parent.Name);
	        ns.Imports.Add(new CodeNamespaceImport("System"));

	        codeUnit.Namespaces.Add(ns);
	        
	        CodeTypeDeclaration class1 = new CodeTypeDeclaration(type.Name.Replace(' ', '_'));
	        CodeAttributeDeclaration dec = GenItemAttrDecl(type, "Galmeria.Data.DataTypeAttribute");
	        
	        class1.CustomAttributes.Add(dec);
	        ns.Types.Add(class1);
	        // Properties are emitted in four groups: primitive fields, parent references, lists
	        // and then children.
	        foreach (DataFieldPrimitive field in type.DataFieldsPrimitive)
	        {
		        GenerateFieldPrimitive(class1, field);
	        }
	        foreach (DataFieldParent field in type.DataFieldsParent)
	        {
		        GenerateFieldParent(class1, field);
	        }
	        foreach (DataFieldList field in type.DataFieldsList)
	        {
		        GenerateFieldList(class1, field);
	        }
	        foreach(DataFieldChild field in type.DataFieldsChildren)
	        {
		        GenerateFieldChild(class1, field);
	        }

            return codeUnit;
        }

        private static void GenerateFieldChild(CodeTypeDeclaration class1, DataFieldChild field)
        {
            // A child field becomes a generic List of the target type, named by its bare class
            // name within the generated namespace.
            CodeMemberProperty prop = GenPropSnipet(class1, field.Name, "System.Collections.Generic.List<"+field.TypeOfField.Name.Replace(' ', '_')+">");
            CodeAttributeDeclaration dec = GenItemAttrDecl(field, "Galmeria.Data.DataFieldChildAttribute");

            prop.CustomAttributes.Add(dec);
        }

        static void GenerateFieldPrimitive(CodeTypeDeclaration class1, DataFieldPrimitive field)
        {            
            
            CodeMemberProperty prop = GenPropSnipet(class1, field.Name, field.GetFieldType().ToString());
            CodeAttributeDeclaration dec = GenItemAttrDecl(field, "Galmeria.Data.DataFieldPrimitiveAttribute");

            prop.CustomAttributes.Add(dec);
        }

        

        private static CodeMemberProperty GenPropSnipet(CodeTypeDeclaration class1, string prop, string type)
        {
            // The name "Max Speed" gives a backing field _Max_Speed and a property Max_Speed, both
            // with the same type string.
            string fieldName = "_" + prop.Replace(' ', '_');
            CodeMemberField f = new CodeMemberField(type, fieldName);
            class1.Members.Add(f);

            CodeMemberProperty opflag = new CodeMemberProperty();
            opflag.Name = prop.Replace(' ', '_');
            opflag.HasGet = true;
            opflag.Type = new CodeTypeReference(type);
            // Define the return statement for the property.
            CodeMethodReturnStatement retStmt = new CodeMethodReturnStatement(new CodeFieldReferenceExpression(null, fieldName));
            opflag.GetStatements.Add(retStmt);

            opflag.HasSet = true;

            // The setter stores the implicit value parameter directly in the backing field.
            CodeAssignStatement assStm = new CodeAssignStatement(new CodeFieldReferenceExpression(null, fieldName), new CodeVariableReferenceExpression("value"));

            opflag.SetStatements.Add(assStm);

            class1.Members.Add(opflag);
            return opflag;
        }

        /// <summary>
        /// Each value is emitted as a named argument holding a literal, so the attribute class
        /// needs settable Text, Category and Description members.
        /// </summary>
        private static CodeAttributeDeclaration GenItemAttrDecl(IItem item, string name)
        {
	        CodeAttributeDeclaration dec = new CodeAttributeDeclaration();
	        dec.Name = name;
	        
	        CodeAttributeArgument arg = new CodeAttributeArgument("Text", new CodePrimitiveExpression(item.Text));
	        dec.Arguments.Add(arg);
	        arg = new CodeAttributeArgument("Category", new CodePrimitiveExpression(item.Category));
	        dec.Arguments.Add(arg);
	        arg = new CodeAttributeArgument("Description", new CodePrimitiveExpression(item.Description));
	        dec.Arguments.Add(arg);
            return dec;
        }

        static void GenerateFieldParent(CodeTypeDeclaration class1, DataFieldParent field)
        {
            // A parent field holds a single reference typed by the target's bare name, while list
            // and child fields wrap that type in a List.
            CodeMemberProperty prop = GenPropSnipet(class1, field.Name, field.TypeOfField.Name.Replace(' ', '_'));
            CodeAttributeDeclaration dec = GenItemAttrDecl(field, "Galmeria.Data.DataFieldParentAttribute");
	        prop.CustomAttributes.Add(dec);
        }

        static void GenerateFieldList(CodeTypeDeclaration class1, DataFieldList field)
        {
            CodeMemberProperty prop = GenPropSnipet(class1, field.Name, "System.Collections.Generic.List<"+field.TypeOfField.Name.Replace(' ', '_')+">");
            CodeAttributeDeclaration dec = GenItemAttrDecl(field, "Galmeria.Data.DataFieldListAttribute");

            prop.CustomAttributes.Add(dec);

        }
    }
}
