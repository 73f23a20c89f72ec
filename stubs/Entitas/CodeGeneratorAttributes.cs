// Replacement for the Entitas ECS library: the attributes that told its code generator which pool a
// component belongs to and that a component exists on one entity only.
using System;

namespace Entitas.CodeGenerator {
    public class PoolAttribute : Attribute {
        public readonly string name;

        public PoolAttribute(string name) {
            this.name = name;
        }
    }

    public class SingleEntityAttribute : Attribute {
    }
}
