# A sample script: set a breakpoint with a click in the gutter, then Debug > Start Debugging (F5).
def scoop_cost(weight, price_per_kg):
    cost = weight * price_per_kg / 1000
    return round(cost, 2)

flavours = ["vanilla", "chocolate", "strawberry"]
total = 0
for i, name in enumerate(flavours):
    cost = scoop_cost(90 + 10 * i, 12.5)
    total = total + cost
    print(name, cost)

print("total", total)
