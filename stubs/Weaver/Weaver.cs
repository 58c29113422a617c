// Stand-in for Unity's UNet build step (its weaver): rewrites the built Game.dll so that every [Command] and
// [ClientRpc] method starts with
//     if (NetworkBehaviour.Forward(this, "Name", new object[] { arguments... })) return;
// which lets the networking stand-in (UnityEngine.Networking.cs) send the call over the link. The methods'
// source is untouched; an assembly already rewritten is left as it is. Run after the compiler: Weaver PATH.dll
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

public static class Weaver
{
	static readonly string[] Attributes = { "UnityEngine.Networking.CommandAttribute", "UnityEngine.Networking.ClientRpcAttribute" };

	public static int Main(string[] args)
	{
		bool symbols = File.Exists(Path.ChangeExtension(args[0], ".pdb"));
		int woven = 0;
		using (var module = ModuleDefinition.ReadModule(args[0], new ReaderParameters { ReadWrite = true, ReadSymbols = symbols }))
		{
			var behaviour = new TypeReference("UnityEngine.Networking", "NetworkBehaviour", module, module.AssemblyReferences.First(a => a.Name == "Stubs"));
			var forward = new MethodReference("Forward", module.TypeSystem.Boolean, behaviour);
			forward.Parameters.Add(new ParameterDefinition(behaviour));
			forward.Parameters.Add(new ParameterDefinition(module.TypeSystem.String));
			forward.Parameters.Add(new ParameterDefinition(new ArrayType(module.TypeSystem.Object)));
			foreach (MethodDefinition method in module.GetTypes().SelectMany(t => t.Methods))
			{
				if (!method.HasBody || !method.CustomAttributes.Any(a => Attributes.Contains(a.AttributeType.FullName))) continue;
				if (method.Body.Instructions.Any(i => i.Operand is MethodReference m && m.Name == forward.Name && m.DeclaringType.FullName == behaviour.FullName)) continue;
				ILProcessor il = method.Body.GetILProcessor();
				Instruction first = method.Body.Instructions[0];
				var prologue = new List<Instruction> { il.Create(OpCodes.Ldarg_0), il.Create(OpCodes.Ldstr, method.Name), il.Create(OpCodes.Ldc_I4, method.Parameters.Count), il.Create(OpCodes.Newarr, module.TypeSystem.Object) };
				foreach (ParameterDefinition p in method.Parameters)
				{
					prologue.AddRange(new[] { il.Create(OpCodes.Dup), il.Create(OpCodes.Ldc_I4, p.Index), il.Create(OpCodes.Ldarg, p) });
					if (p.ParameterType.IsValueType) prologue.Add(il.Create(OpCodes.Box, p.ParameterType));
					prologue.Add(il.Create(OpCodes.Stelem_Ref));
				}
				prologue.AddRange(new[] { il.Create(OpCodes.Call, forward), il.Create(OpCodes.Brfalse, first), il.Create(OpCodes.Ret) });
				foreach (Instruction i in prologue) il.InsertBefore(first, i);
				woven++;
			}
			if (woven > 0) module.Write(new WriterParameters { WriteSymbols = symbols });
		}
		Console.WriteLine($"Weaver: {woven} [Command]/[ClientRpc] method(s) rewritten in {Path.GetFileName(args[0])}");
		return 0;
	}
}
